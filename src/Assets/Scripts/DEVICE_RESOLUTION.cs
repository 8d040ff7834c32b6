// The screen layouts the game knows; an unknown screen keeps the first.
public enum DEVICE_RESOLUTION
{
	NEXUS_480x800,
	LEGEND_320x480,
	DROID_480x854,
	TEGRA_600x1024,
	XOOM_800x1280,
	ATRIX_540x960,
	ODROID_768x1366,
	ARCHOS28_240x320
}
