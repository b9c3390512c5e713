using UnityEngine;
using System;

/// <summary>
/// Once-a-day gate: the last play date is kept in PlayerPrefs as yyyyMMdd.
/// </summary>
public class DailyConfirmkManager : SingletonCustom<DailyConfirmkManager> {

	private const string PREF_DAILY_CONFIRM_DATE = "PREF_DAILY_CONFIRM_DATE";

	private string GetToday(){
		return DateTime.Now.ToString("yyyyMMdd");
	}

	// 日付が変わったか（一度も記録がなければtrue）
	public bool IsDayPasses(){
		return PlayerPrefs.GetString(PREF_DAILY_CONFIRM_DATE, "") != GetToday();
	}

	//今日の日付を記録
	public void DataUpdate(){
		PlayerPrefs.SetString(PREF_DAILY_CONFIRM_DATE, GetToday());
		PlayerPrefs.Save();
	}
}
