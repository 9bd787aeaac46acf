/*
 * Wraps a loaded XmlText, given through Set, and turns game enums and values into display strings
 * taken from it. Any getter that reads m_Text needs Set to be called first.
 */
using System;
using UnityEngine;

// 텍스트 정보
public class Text : Save
{
	// 생성자
	public Text(savedefine.eSaveID eID) : base(eID)	{}
	// ================================================================

	// Set
	// ================================================================
	public void Set(XmlText p) { m_Text = p; }
	
	public string GetDayHourMinSecStringFromSec(uint sec)
	{
		// Hands the four TAG_ unit labels from the text table to Func.GetDayHourMinSecFromSec.
		return Func.GetDayHourMinSecFromSec(sec, m_Text.TAG_D, m_Text.TAG_H, m_Text.TAG_M, m_Text.TAG_S);	
	}
	
	public string GetDateString(byte bMonth, byte bDay, byte bHour, byte bMinute)
	{
		// Nothing is zero-padded: month 3, day 7, hour 9 and minute 5 give "3.7 9:5".
		return bMonth.ToString() + "." + bDay.ToString() + " " + bHour.ToString() + ":" + bMinute.ToString();
	}
	
	public string GetVsName(define.eVs evs)
	{
		switch(evs)
		{
			case define.eVs.VS_1:	return m_Text.VS1;
			case define.eVs.VS_2:	return m_Text.VS2;
			case define.eVs.VS_3:	return m_Text.VS3;
		}
		// Any other value, including NUM_OF_VS, gives an empty string.
		return string.Empty;
	}
	
	public string GetGameName(define.eGameKey egk)
	{
		switch(egk)
		{
			case define.eGameKey.OMOK:		return m_Text.OMOKE_MASTER;
			case define.eGameKey.OTHELLO:	return m_Text.OTHELLO_MANIA;
		}
		return string.Empty;
	}
	
	// 파라미터
	public string	GetParamString(string tParmText, string tParam)
	{
		string tRvl = tParmText;
		// Fills {0} with the parameter, so "{0} wins" with 3 gives "3 wins". A template that
		// Format rejects, such as one using {1}, comes back unchanged.
		try { tRvl = string.Format(tRvl, tParam);} catch(Exception) { }
		
		return tRvl;
	}
	public string	GetParamString(string tParmText, int iParam)
	{
		string tRvl = tParmText;
		try { tRvl = string.Format(tRvl, iParam.ToString());} catch(Exception) { }
		
		return tRvl;
	}
	public string	GetParamString(string tParmText, byte bParam)
	{
		string tRvl = tParmText;
		try { tRvl = string.Format(tRvl, bParam.ToString());} catch(Exception) { }
		
		return tRvl;
	}
	public string	GetParamString(string tParmText, uint uiParam)
	{
		string tRvl = tParmText;
		try { tRvl = string.Format(tRvl, uiParam.ToString());} catch(Exception) { }
		
		return tRvl;
	}
	public string	GetParamString(string tParmText, float fParam)
	{
		string tRvl = tParmText;
		// The float's text follows the current culture's number format.
		try { tRvl = string.Format(tRvl, fParam.ToString());} catch(Exception) { }
		
		return tRvl;
	}
	// ================================================================
	
	public XmlText m_Text;
}
