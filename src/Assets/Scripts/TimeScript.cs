/*
 * Stores the logoff time in PlayerPrefs under keys prefixed by the game type, and later estimates
 * the minutes passed since then, cut off at about a day. Awake registers the instance in GameState
 * so other scripts can reach it. If no logoff was ever saved, the player is flagged new and zero
 * minutes are reported.
 */
using UnityEngine;

[System.Serializable]
public class TimeScript : MonoBehaviour {
	
	/// <summary>
	/// This is the cap in hours. The early returns give it times 60, which is 1440 minutes.
	/// </summary>
	private int MAX_HOUR_DIFF = 24;
	
	public void Awake() {
		GameState.time_script = this;
	}

	public void Start () {}
	
		
	public void Set_Logoff_Date_And_Time() {
		
		  // Only month, day, hour and minute are saved, not the year. The gap must be rebuilt from
		  // these fields.
		  System.DateTime dateTime = System.DateTime.Now ;
		
		PlayerPrefs.SetInt( GameState.game_type + "_logoff_month", dateTime.Month );
		PlayerPrefs.SetInt( GameState.game_type + "_logoff_day", dateTime.Day );
		PlayerPrefs.SetInt( GameState.game_type + "_logoff_hour", dateTime.Hour );
		PlayerPrefs.SetInt( GameState.game_type + "_logoff_minute", dateTime.Minute );
		
	}
	
	
	public int Get_Minutes_Passed() {
		
		// A missing month key means nothing was saved yet for this game type.
		if ( ! PlayerPrefs.HasKey( GameState.game_type + "_logoff_month" ) ) {
			
			GameState.is_new_player = true;
			return 0;
		}
		
		
		System.DateTime dateTime = System.DateTime.Now;
		int month_of_logoff = sTools.Get_Pref( GameState.game_type + "_logoff_month" , 0);
		
		// For example, a logoff in December (12) read in January (1) gives (1 - 12 + 12) % 12 = 1.
		int month_diff = (dateTime.Month - month_of_logoff + 12) % 12; // a later month than now was last year's

		
		int day_diff = dateTime.Day - sTools.Get_Pref( GameState.game_type + "_logoff_day" , 0) ;
		
		if ( month_diff >= 1) {
			// A gap of two or more calendar months returns the cap at once.
			if ( month_diff >= 2 )
				return MAX_HOUR_DIFF*60;
			// For example, a logoff on 31 January read on 1 February gives 1 - 31 + 31 = 1 day.
			// The current year is used for the month length.
			day_diff += System.DateTime.DaysInMonth( dateTime.Year, month_of_logoff ); // the days to the logoff month's end count too
		}
		
		// Only same-day and next-day gaps go on to the hour count.
		if ( day_diff >= 2 )
			return MAX_HOUR_DIFF*60;
			
		
		int hour_diff = dateTime.Hour - sTools.Get_Pref( GameState.game_type + "_logoff_hour" , 0);
		
		// For example, a logoff at 22:00 read at 03:00 the next day gives 3 - 22 + 24 = 5 hours.
		if (day_diff == 1)
			hour_diff += 24;
		
		
		if ( hour_diff > MAX_HOUR_DIFF ) // more than a day... treat as if only 24 hours passed
			return (MAX_HOUR_DIFF*60);
		
	
		
		int minutes_diff = dateTime.Minute - sTools.Get_Pref(GameState.game_type + "_logoff_minute", 0);

		// A negative minute difference is absorbed here. A logoff at 22:50 read at 23:10 gives 1
		// hour and -40 minutes, so 20 minutes in total.
		int minutesPassed = minutes_diff + (hour_diff*60);
		
		return minutesPassed;
		
	}
	
	
	public void Main () {
		
	}
}
