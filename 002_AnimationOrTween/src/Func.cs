/*
 * Static helpers with no shared state: second counts to day, hour, minute and second text,
 * comma-grouped and k/m-shortened numbers, name checks built on IsExistSpecialChar, space
 * tokenizing, cutting text at a null char, plane sizes for an orthographic camera, and SpringPanel
 * moves. The panel movers set the spring's target and enable it; the Immediate ones also snap the
 * local position first, and the IEnumerator ones wait before acting.
 */
using UnityEngine;
using System.Collections;

public class Func
{
	/// <summary>
	/// Splits sec by division and remainder and appends each non-zero part with its tag. Example:
	/// 90061 gives day 1, hour 25 % 24 = 1, minute 1501 % 60 = 1, second 1, so tags d, h, m, s give
	/// "1d 1h 1m 1 s". The seconds part puts the space before its tag, and an input of 0 gives "0 "
	/// + tag_s.
	/// </summary>
	public static string GetDayHourMinSecFromSec (uint sec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		uint iSec = sec % 60;
		uint min = sec / 60;
		
		uint hour = min / 60;
		uint day = hour / 24;

		hour %= 24;
		min %= 60;
		
		string oBuffer = string.Empty;

		if(day > 0) oBuffer = oBuffer + day + tag_d + " " ;
		if(hour> 0) oBuffer = oBuffer + hour + tag_h + " " ;
		if(min > 0) oBuffer = oBuffer + min + tag_m + " " ;
		if(iSec > 0) oBuffer = oBuffer + iSec + " " + tag_s;
		if(iSec + min + hour + day <= 0) oBuffer = "0 " + tag_s;

		return oBuffer;
	}

	/// <summary>
	/// Rounds fSec to the nearest second, then does the same breakdown; 59.6 becomes 60 and prints
	/// as "1" + tag_m + " ".
	/// </summary>
	public static string GetDayHourMinSecFromSec (float fSec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		uint sec = (uint)Mathf.RoundToInt(fSec);

		uint iSec = sec % 60;
		uint min = sec / 60;
		
		uint hour = min / 60;
		uint day = hour / 24;

		hour %= 24;
		min %= 60;
		
		string oBuffer = string.Empty;

		if(day > 0) oBuffer = oBuffer + day + tag_d + " " ;
		if(hour> 0) oBuffer = oBuffer + hour + tag_h + " " ;
		if(min > 0) oBuffer = oBuffer + min + tag_m + " " ;
		if(iSec > 0) oBuffer = oBuffer + iSec + " " + tag_s;
		if(iSec + min + hour + day <= 0) oBuffer = "0 " + tag_s;
		
		return oBuffer;
	}

	
	/// <summary>
	/// Writes the digits back to front with a comma after every third, then reverses: 1234567
	/// builds "765,432,1" and returns "1,234,567".
	/// </summary>
	public static string GetCommaNumber (uint uiNumber)
	{
		string iNumText = uiNumber.ToString();
		int targetLength = iNumText.Length;

		string pBufferText = string.Empty;
		int iCounter = 0;
		
		for(int k = targetLength - 1; k >= 0; k--)
		{
			pBufferText += iNumText[k];

			if(++iCounter == 3)
			{
				iCounter = 0;

				// A group of three that ends on the leading digit gets no comma, so 123456 gives
				// "123,456", not ",123,456".
				if(k == 0) break; //뒤에서 부터 ,없이 3문자 체크

				pBufferText += ",";
			}
		}
		
		iNumText = string.Empty;
		
		for(int k = pBufferText.Length - 1; k >= 0; k--)
		{
			iNumText += pBufferText[k];
		}

		return iNumText;
	}
	
	public static string GetCommaNumber (int iNumber)
	{
		// Negatives print as "0".
		if(iNumber < 0)
		{
			iNumber = 0;
		}

		return GetCommaNumber((uint)iNumber);
	}

	/// <summary>
	/// Below 1000 the number prints as is; above, it is divided by 1000 or 1000000 and truncated,
	/// not rounded, to two decimals under 10, one under 100, none above. Examples: 1239 gives
	/// "1.23k", 45678 "45.6k", 123456 "123k", 2500000 "2.5m".
	/// </summary>
	public static string GetUnitNumer (uint uiNumber)
	{
		if(uiNumber < 1000) //under 1000
		{
			return uiNumber.ToString();
		}
		else if(uiNumber < 1000000) //under 1 million
		{
			float iUnitNum = (float)uiNumber / 1000f;
			
			if(iUnitNum < 10f) //under 10 0.01단위
			{
				int iResult = (int)(iUnitNum * 100);
				iUnitNum = iResult / 100f;
			}
			else if(iUnitNum < 100f) //more than 10 but under 100 0.1단위
			{
				int iResult = (int)(iUnitNum * 10);
				iUnitNum = iResult / 10f;
			}
			else //more than 100
			{
				iUnitNum = (int)iUnitNum;
			}
			
			return iUnitNum + "k";
		}
		else //more than 1 milion
		{
			float iUnitNum = (float)uiNumber / 1000000f;
			
			if(iUnitNum < 10f) //under 10 0.01단위
			{
				int iResult = (int)(iUnitNum * 100);
				iUnitNum = iResult / 100f;
			}
			else if(iUnitNum < 100f) //more than 10 but under 100 0.1단위
			{
				int iResult = (int)(iUnitNum * 10);
				iUnitNum = iResult / 10f;
			}
			else //more than 100
			{
				iUnitNum = (int)iUnitNum;
			}
			
			return iUnitNum + "m";
		}
	}
	
	/// <summary>
	/// Null fails; the length must lie between the bounds, both inclusive, and IsExistSpecialChar
	/// must find nothing.
	/// </summary>
	public static bool IsVaildNickName(string pNickName, uint uiMinNickLen, uint uiMaxNickLen)
	{
		if(pNickName == null)
			return false;
		
		int pNickNameLen = pNickName.Length;
		
		if(pNickNameLen < uiMinNickLen)
			return false;
		else if(pNickNameLen > uiMaxNickLen)
			return false;
		
		if(IsExistSpecialChar(pNickName))
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Same null, inclusive length and character rules as IsVaildNickName.
	/// </summary>
	public static bool IsVaildAlliesName(string pName, uint uiMinNickLen, uint uiMaxNickLen)
	{
		if(pName == null)
			return false;
		
		int pNameLen = pName.Length;
		
		if(pNameLen < uiMinNickLen)
			return false;
		else if(pNameLen > uiMaxNickLen)
			return false;
		

		if(IsExistSpecialChar(pName))
			return false;		
		
		return true;
	}
	
	/// <summary>
	/// Returns true at the first ASCII char that isn't a digit, an English letter or one of ( )
	/// &lt; &gt; [ ] _, so a space fails; chars above 127 such as Hangul pass, an empty string
	/// gives false, and null throws, which is why both callers check it first.
	/// </summary>
	public static bool IsExistSpecialChar(string pContext)
	{
		int pContextLen = pContext.Length;

		//영문 숫자 괄호 < > [ ] _ 제외시 걸러냄
		for(int i = 0; i < pContextLen; i++)
		{
			char iCheckChar = pContext[i];
			
			if(iCheckChar > 127)
			{
				continue;
			}
			
			//숫자일때
			if(iCheckChar >= '0' && iCheckChar <= '9')
			{
				continue;
			}
			
			//대문자 영문일때
			if(iCheckChar >= 'A' && iCheckChar <= 'Z')
			{
				continue;
			}
			
			//소문자 영문일때
			if(iCheckChar >= 'a' && iCheckChar <= 'z')
			{
				continue;
			}

			//허용 익셉션일때
			if(
				(iCheckChar == '(') || (iCheckChar == ')') || 
				(iCheckChar == '<') || (iCheckChar == '>') ||
				(iCheckChar == '[') || (iCheckChar == ']') ||
				(iCheckChar == '_') 
			)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Clears the typed text and sets tText on the label and as the input's default text.
	/// </summary>
	public static void SetDefaultTextToUIInput(UIInput pInput, string tText)
	{
		pInput.text = string.Empty;
		pInput.label.text = tText;
		pInput.SetDefaultText(tText);
	}

	/// <summary>
	/// Splits on spaces recursively and adds each token to tOut in order; spaces at either end and
	/// runs of spaces give no empty token, because the text is trimmed on each call.
	/// </summary>
	public static void GetTokenString(string pContext, ArrayList tOut)
	{
		// Empty or all-space input adds one empty token, as IndexOf then finds no space.
		pContext = pContext.Trim(' ');
		int tokenpos = pContext.IndexOf(' ');
		
		if (tokenpos < 0)
		{
			tOut.Add (pContext);
		}
		else
		{
			string restString = pContext.Substring(tokenpos + 1, pContext.Length - (tokenpos + 1));
			string currToken = pContext.Substring(0, tokenpos);
			tOut.Add (currToken);
			GetTokenString(restString.Trim(), tOut);
		}
	}

	/// <summary>
	/// Remove(i) cuts from the first '\0' to the end, so "ab\0cd" gives "ab"; text with no null
	/// comes back as is.
	/// </summary>
	public static string RemoveNullChar (string str)
	{
		string ret = str;
		
		for (int i = 0; i < ret.Length; i++) 
		{
			if(ret[i] == '\0') 
			{
				ret = ret.Remove(i);
				i = 0;
			}
		}
		
		return ret;
	}

	/// <summary>
	/// An orthographic camera spans 2 * fOrthoSize world units over iScreenHeight pixels, so this
	/// turns fImageSize pixels into world units; the 1000f factors cancel. Example: 100 px, height
	/// 1000, size 5 gives 0.1 * 2 * 1 * 5 = 1.
	/// </summary>
	public static float Calculate1X1PlaneScale (float fImageSize, int iScreenHeight, float fOrthoSize)
	{
		return fImageSize / 1000f * 2f * (1000f / iScreenHeight) * fOrthoSize;
	}

	/// <summary>
	/// Width 2 * size * aspect and height 2 * size fill the orthographic view; z stays 1. Example:
	/// size 5, aspect 1.6 gives (16, 10, 1).
	/// </summary>
	public static Vector3 Calculate1X1PlaneFullScreenScale (float fOrthoSize, float fAspect)
	{
		Vector3 fRetVec = Vector3.one;

		float fDisplayEdgeX = fOrthoSize * fAspect;
		float fDisplayEdgeY = fOrthoSize;

		fRetVec.x = 2 * fDisplayEdgeX;
		fRetVec.y = 2 * fDisplayEdgeY;

		return fRetVec;
	}

	//------------------------------------------------------------------------------------------------------
	public static void MoveToScreenOut(SpringPanel pSP, uidefine.eSpringPanelMove esm)
	{
		// Targets one screen height or width away: BOTTOM_IN to y = -Screen.height, TOP_IN to
		// +Screen.height, LEFT_IN to x = -Screen.width, RIGHT_IN to +Screen.width. Only the target
		// changes and the component is enabled; the current position is left alone, and other enum
		// values do nothing.
		switch (esm)
		{
		case uidefine.eSpringPanelMove.BOTTOM_IN:
			{
				pSP.target.x = 0;
				pSP.target.y = -Screen.height;
				pSP.enabled = true;
			}
			break;
					
		case uidefine.eSpringPanelMove.TOP_IN:
			{
				pSP.target.x = 0;
				pSP.target.y = Screen.height;
				pSP.enabled = true;
			}
			break;
					
		case uidefine.eSpringPanelMove.LEFT_IN:
			{
				pSP.target.x = -Screen.width;
				pSP.target.y = 0;
				pSP.enabled = true;
			}
			break;

		case uidefine.eSpringPanelMove.RIGHT_IN:
			{
				pSP.target.x = Screen.width;
				pSP.target.y = 0;
				pSP.enabled = true;
			}
			break;
		}
	}

	//------------------------------------------------------------------------------------------------------
	public static void MoveToScreenOut(SpringPanel pSP, uidefine.eSpringPanelMove esm, float xDist, float yDist)
	{
		// Same as above with xDist and yDist in place of the screen size.
		switch (esm)
		{
		case uidefine.eSpringPanelMove.BOTTOM_IN:
			{
				pSP.target.x = 0;
				pSP.target.y = -yDist;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.TOP_IN:
			{
				pSP.target.x = 0;
				pSP.target.y = yDist;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.LEFT_IN:
			{
				pSP.target.x = -xDist;
				pSP.target.y = 0;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.RIGHT_IN:
			{
				pSP.target.x = xDist;
				pSP.target.y = 0;
				pSP.enabled = true;
			}
			break;
		}
	}	

	//------------------------------------------------------------------------------------------------------
	public static void ImmediateMoveToScreenOut(SpringPanel pSP, uidefine.eSpringPanelMove esm, float xDist, float yDist)
	{
		// Sets position and target to the same off-screen spot at once; only the moving axis is
		// written, and the other keeps its position and target values.
		switch (esm)
		{
		case uidefine.eSpringPanelMove.BOTTOM_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.y = -yDist;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.y = -yDist;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.TOP_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.y = yDist;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.y = yDist;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.LEFT_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.x = -xDist;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.x = -xDist;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.RIGHT_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.x = xDist;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.x = xDist;
				pSP.enabled = true;
			}
			break;
		}
	}	

	//------------------------------------------------------------------------------------------------------
	public static IEnumerator MoveToScreenOut(SpringPanel pSP, uidefine.eSpringPanelMove esm, float fDelaySec)
	{
		// The body runs only when the IEnumerator is stepped, as by StartCoroutine, and sets the
		// target after fDelaySec seconds.
		yield return new WaitForSeconds(fDelaySec);

		switch (esm)
		{
		case uidefine.eSpringPanelMove.BOTTOM_IN:
		{
				pSP.target.x = 0;
				pSP.target.y = -Screen.height;
				pSP.enabled = true;
		}
			break;
			
		case uidefine.eSpringPanelMove.TOP_IN:
		{
				pSP.target.x = 0;
				pSP.target.y = Screen.height;
				pSP.enabled = true;
		}
			break;
			
		case uidefine.eSpringPanelMove.LEFT_IN:
		{
				pSP.target.x = -Screen.width;
				pSP.target.y = 0;
				pSP.enabled = true;
		}
			break;
			
		case uidefine.eSpringPanelMove.RIGHT_IN:
		{
				pSP.target.x = Screen.width;
				pSP.target.y = 0;
				pSP.enabled = true;
		}
			break;
		}
	}
	
	//------------------------------------------------------------------------------------------------------
	public static void MoveToScreenIn(SpringPanel pSP)
	{
		pSP.target.x = 0;
		pSP.target.y = 0;
		pSP.enabled = true;
	}
	
	//------------------------------------------------------------------------------------------------------
	public static IEnumerator MoveToScreenIn(SpringPanel pSP, float fDelaySec)
	{
		// Waits fDelaySec seconds before targeting the origin; runs only when stepped as a
		// coroutine.
		yield return new WaitForSeconds(fDelaySec);

		pSP.target.x = 0;
		pSP.target.y = 0;
		pSP.enabled = true;
	}
	
	//------------------------------------------------------------------------------------------------------
	public static void ImmediateMoveToScreenIn(SpringPanel pSP)
	{
		// Position and target both go to x = 0, y = 0 at once; z keeps its value.
		Vector3 v = pSP.gameObject.transform.localPosition;
		v.y = 0;
		v.x = 0;
		pSP.gameObject.transform.localPosition = v;
		pSP.target.x = 0;
		pSP.target.y = 0;
		pSP.enabled = true;
	}
	
	//------------------------------------------------------------------------------------------------------
	public static void ImmediateMoveToScreenOut(SpringPanel pSP, uidefine.eSpringPanelMove esm)
	{
		// Screen-size form of the distance-taking ImmediateMoveToScreenOut.
		switch (esm)
		{
		case uidefine.eSpringPanelMove.BOTTOM_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.y = -Screen.height;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.y = -Screen.height;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.TOP_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.y = Screen.height;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.y = Screen.height;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.LEFT_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.x = -Screen.width;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.x = -Screen.width;
				pSP.enabled = true;
			}
			break;
			
		case uidefine.eSpringPanelMove.RIGHT_IN:
			{
				Vector3 v = pSP.gameObject.transform.localPosition;
				v.x = Screen.width;
				pSP.gameObject.transform.localPosition = v;
				pSP.target.x = Screen.width;
				pSP.enabled = true;
			}
			break;
		}
	}	
}
