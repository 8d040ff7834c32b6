/*
 * When the component starts, it fills the game-selection background with a 20 by 20 grid of coins.
 * Each coin is a randomly chosen prefab, enlarged, parented to this object and tagged so it can be
 * found later.
 */
using UnityEngine;

[System.Serializable]
public class GameSelectionCoinsFieldBehavior : MonoBehaviour
{
    public GameSelectionCoinsFieldBehavior() {
        // These constructor defaults can be replaced by values serialized in the inspector.
        angularVelocity = 1f;
        isBottomLayer = true;
    }
    public GameObject[] CoinPrefabs;

    public float angularVelocity;

    public float yPosition;

    public bool isBottomLayer;

    private GameObject selectedCoinToBeFlipped;

    public virtual void Start()
    {
        SpawnCoinsInBackground2();
    }

    public virtual void Update()
    {
    }

    public virtual void FlipCoin()
    {
    }

    public virtual void SpawnCoinsInBackground2()
    {
        // The grid varies only in x and z, and every coin sits at height -3.
        int xSize = 20;
        int ySize = 8;
        int zSize = 20;
        float offsetX = 4.8f;
        GameObject coin = null;
        for (int x = 0; x < xSize; x++) {
            for (int z = 0; z < zSize; z++) {
                // The integer overload of Range excludes its upper bound, so any prefab index is
                // valid. CoinPrefabs needs at least one entry.
                int coinIndex = UnityEngine.Random.Range(0, CoinPrefabs.Length);
                // Integer halving centres the grid. With xSize 20, x runs from 0 to 19, so the
                // positions run from -10 to 9.
                coin = (GameObject)Instantiate(CoinPrefabs[coinIndex], new Vector3(x - xSize / 2, -3f, z - zSize / 2), Quaternion.identity);
                coin.transform.localScale = new Vector3(6, 6, 6);
                // Parenting after placement keeps the world position that was just given.
                coin.transform.parent = transform;
                coin.tag = "GameSelectionSceneCoin";
            }
        }
    }

    public virtual void Main()
    {
    }
}
