/*
 * Picks a stone position on a board held by OmokCtrl, scoring windows of five cells.
 * DeterminPosition takes candidate slots from OmokCtrl, tries each empty one for the given side
 * and for the other side, scores it with the position-based GetScore, and plays its own best spot
 * unless the opponent's best scores higher. A cell whose m_eCamp is NUM_OF_CAMP counts as empty,
 * and coordinates run from -(size-1)/2 to (size-1)/2. The m_eVs value set by SetVs picks the
 * scoring exponent. Candidate lists are borrowed from a five-entry ArrayList pool and returned on
 * every exit.
 */
using UnityEngine;
using System.Collections;

public class OmokAI
{
	private OmokCtrl m_pOmokCtrl;
	private define.eVs m_eVs;
	private Pool<ArrayList> m_tArrayPool = new Pool<ArrayList>(5);

	public OmokAI(OmokCtrl pOmokCtrl)
	{
		m_pOmokCtrl = pOmokCtrl;

		for(int i = 0 ; i < m_tArrayPool.GetMaxSize() ; i ++ )
		{
			m_tArrayPool.Regist(new ArrayList());
		}
	}

	public void SetVs(define.eVs evs)
	{
		m_eVs = evs;
	}
	
	public define.eVs GetVs()
	{
		return m_eVs;
	}

	//AI
	//최적 수를 구해본다
	//최적 수 : 내가 놓았을 때 내 점수(5개, 4개, 3개, 2개 연속등의 경우의 수에 따른 카운팅. 빈자리를 제외한 연속의 갯수만 점수에 반영)가 가장 높거나 , 
	//          상대가 놓았을 때 상대 점수가 가장 높은 자리
	public bool DeterminPosition(define.eCamp ec, out int iX, out int iY)
	{
		iX = iY = -1;
		
		// The pooled list is cleared before use and again before it goes back.
		ArrayList pPawnSlotForSetList = m_tArrayPool.NewInstance();
		pPawnSlotForSetList.Clear();
		
		m_pOmokCtrl.GetPawnSlotForSet(pPawnSlotForSetList);
		
		//---------------------------------------------------------
		int iMaxScoreForEc = int.MinValue;
		int iMaxScoreForAgainstEc = int.MinValue;
		int iSelForEc = -1;
		int iSelForAgainstEc = -1;
		for(int i = 0 ; i < pPawnSlotForSetList.Count ; i ++)
		{
			OmokCtrl.Elem e = pPawnSlotForSetList[i] as OmokCtrl.Elem;
			
			if(e.m_eCamp != define.eCamp.NUM_OF_CAMP)
				continue;
			
			// The stone is placed only for the scoring call and the cell set back to empty, so the
			// board is unchanged after the loop; the placed stone counts in its own windows.
			e.m_eCamp = ec;
			
			int iScore = GetScore(e.m_iX, e.m_iY, ec);

			e.m_eCamp = define.eCamp.NUM_OF_CAMP;

			if(iScore > iMaxScoreForEc)
			{
				iMaxScoreForEc = iScore;
				iSelForEc = i;
			}
			else if(iScore == iMaxScoreForEc) //점수가 완전히 같다면
			{
				// Random.Range(0, 100) gives 0..99, so each tie replaces the pick half the time;
				// later ties are favoured, e.g. with three equal slots the last wins 1/2 and each
				// earlier one 1/4.
				int iRandValue = Random.Range(0, 100) % 2; //둘중 하나를 픽업한다
				
				if(iRandValue == 0)
				{
					iSelForEc = i;
				}
			}
		}
		
		//---------------------------------------------------------
		define.eCamp ecAgainstEc = define.GetAgainstCamp(ec);
		
		for(int i = 0 ; i < pPawnSlotForSetList.Count ; i ++)
		{
			OmokCtrl.Elem e = pPawnSlotForSetList[i] as OmokCtrl.Elem;
			
			if(e.m_eCamp != define.eCamp.NUM_OF_CAMP)
				continue;
			
			e.m_eCamp = ecAgainstEc;
			
			int iScore = GetScore(e.m_iX, e.m_iY, ecAgainstEc);
			
			e.m_eCamp = define.eCamp.NUM_OF_CAMP;
			
			if(iScore > iMaxScoreForAgainstEc)
			{
				iMaxScoreForAgainstEc = iScore;
				iSelForAgainstEc = i;
			}
			else if(iScore == iMaxScoreForAgainstEc) //점수가 완전히 같다면
			{
				int iRandValue = Random.Range(0, 100) % 2; //둘중 하나를 픽업한다
				
				if(iRandValue == 0)
				{
					iSelForAgainstEc = i;
				}
			}				
		}
		
		//--------------------------------------------------------- 결정
		if(iSelForEc == -1)
		{
			pPawnSlotForSetList.Clear();
			m_tArrayPool.DeleteInstance(pPawnSlotForSetList);
			return false;
		}
		
		if(iSelForAgainstEc == -1)
		{
			OmokCtrl.Elem e = pPawnSlotForSetList[iSelForEc] as OmokCtrl.Elem;
			iX = e.m_iX;
			iY = e.m_iY;
			pPawnSlotForSetList.Clear();
			m_tArrayPool.DeleteInstance(pPawnSlotForSetList);
			return true;
		}
		
		// On equal scores the own move wins; otherwise the spot the opponent would score best on
		// is taken to block it.
		if(iMaxScoreForEc >= iMaxScoreForAgainstEc) //내 점수가 더 높다면 또는 동일하면? 그냥 내꺼
		{
			OmokCtrl.Elem e = pPawnSlotForSetList[iSelForEc] as OmokCtrl.Elem;
			iX = e.m_iX;
			iY = e.m_iY;
			Debug.LogWarning("I advantage!!");
		}
		else
		{
			OmokCtrl.Elem e = pPawnSlotForSetList[iSelForAgainstEc] as OmokCtrl.Elem;
			iX = e.m_iX;
			iY = e.m_iY;
			Debug.LogWarning("you advantage!!");
		}
		
		Debug.LogWarning("iMaxForEc : " + iMaxScoreForEc);
		Debug.LogWarning("iMaxForAgainstEc : " + iMaxScoreForAgainstEc);
		
		pPawnSlotForSetList.Clear();
		m_tArrayPool.DeleteInstance(pPawnSlotForSetList);
		
		return true;	
	}

	private int GetScore(int iX, int iY, define.eCamp ec)
	{
		//ec를 놓았을 때, 전후 네방향 점수를 계산하여 리턴해본다.
		float fScorePowerRate = 1;
		
		// Sets the exponent each window count is raised to: 4 for VS_1, a fresh random value in
		// [2.5, 3] for VS_2 or [1.2, 2] for VS_3 on every call, and 1 for any other value.
		switch(m_eVs)
		{
		case define.eVs.VS_1 :
			{
				fScorePowerRate = 4;
			}
			break;
		case define.eVs.VS_2 :
			{
				fScorePowerRate = Random.Range(2.5f, 3f);
			}
			break;
		case define.eVs.VS_3 :
			{
				fScorePowerRate = Random.Range(1.2f, 2f);
			}
			break;
		}

		int iYSize = m_pOmokCtrl.GetYSize();
		int iXSize = m_pOmokCtrl.GetXSize();
		
		// With 15 columns, x runs from -7 to 7; cells outside the range are skipped, not counted.
		int iMinI = -(iXSize - 1)/2;
		int iMaxI = -iMinI;
		
		int iMinJ = -(iYSize - 1)/2;
		int iMaxJ = -iMinJ;
		
		int iScoreInX = 0;
		int iScoreInY = 0;
		int iScoreInDiagRightUp = 0;
		int iScoreInDiagLeftUp = 0;
			
		// Each of the four directions looks at the five 5-cell windows that contain (iX, iY),
		// offsets k to k + 4 for k from -4 to 0. In a window an own stone adds 1, an opposing
		// stone takes 1, an empty cell adds nothing, and the count c adds c^rate when positive and
		// takes |c|^rate otherwise, truncated to int. Example: rate 4 and a window with three own
		// stones and one opposing stone gives c = 2 and adds 16.
		for(int k = -4; k <= 0 ; k ++)
		{
			int iCountInX = 0;
			
			for(int l = 0 + k; l <= 4 + k ; l ++)
			{
				int iPosX = iX + l;
				
				if(iPosX < iMinI || iPosX > iMaxI)
					continue;
				
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(iPosX, iY);
				
				if(ec == e.m_eCamp)
				{
					iCountInX ++;
				}
				else if(e.m_eCamp == define.eCamp.NUM_OF_CAMP)
				{
					continue;
				}
				else
				{
					iCountInX --;
				}
			}
			
			if(iCountInX > 0)
			{
				iScoreInX+=(int)Mathf.Pow(iCountInX, fScorePowerRate);
			}
			else
			{
				iScoreInX-=(int)Mathf.Pow(-iCountInX, fScorePowerRate);
			}
		}
		
		for(int k = -4; k <= 0 ; k ++)
		{
			int iCountInY = 0;
			
			for(int l = 0 + k; l <= 4 + k ; l ++)
			{
				int iPosY = iY + l;
				
				if(iPosY < iMinJ || iPosY > iMaxJ)
					continue;
				
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(iX, iPosY);
				
				if(ec == e.m_eCamp)
				{
					iCountInY ++;
				}
				else if(e.m_eCamp == define.eCamp.NUM_OF_CAMP)
				{
					continue;
				}
				else
				{
					iCountInY --;
				}
			}
			
			if(iCountInY > 0)
			{
				iScoreInY+=(int)Mathf.Pow(iCountInY, fScorePowerRate);
			}
			else
			{
				iScoreInY-=(int)Mathf.Pow(-iCountInY, fScorePowerRate);
			}
		}		
		
		// Diagonal where x and y grow together; the next loop runs x against y.
		for(int k = -4; k <= 0 ; k ++)
		{
			int iCountInDiagRightUp = 0;
			
			for(int l = 0 + k; l <= 4 + k ; l ++)
			{
				int iPosX = iX + l;
				
				if(iPosX < iMinI || iPosX > iMaxI)
					continue;
				
				int iPosY = iY + l;
				
				if(iPosY < iMinJ || iPosY > iMaxJ)
					continue;
				
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(iPosX, iPosY);
				
				if(ec == e.m_eCamp)
				{
					iCountInDiagRightUp ++;
				}
				else if(e.m_eCamp == define.eCamp.NUM_OF_CAMP)
				{
					continue;
				}
				else
				{
					iCountInDiagRightUp --;
				}
			}
			
			if(iCountInDiagRightUp > 0)
			{
				iScoreInDiagRightUp+=(int)Mathf.Pow(iCountInDiagRightUp, fScorePowerRate);
			}
			else
			{
				iScoreInDiagRightUp-=(int)Mathf.Pow(-iCountInDiagRightUp, fScorePowerRate);
			}
		}
		
		for(int k = -4; k <= 0 ; k ++)
		{
			int iCountInDiagLeftUp = 0;
			
			for(int l = 0 + k; l <= 4 + k ; l ++)
			{
				int iPosX = iX - l;
				
				if(iPosX < iMinI || iPosX > iMaxI)
					continue;
				
				int iPosY = iY + l;
				
				if(iPosY < iMinJ || iPosY > iMaxJ)
					continue;
				
				OmokCtrl.Elem e = m_pOmokCtrl.GetElem(iPosX, iPosY);
				
				if(ec == e.m_eCamp)
				{
					iCountInDiagLeftUp ++;
				}
				else if(e.m_eCamp == define.eCamp.NUM_OF_CAMP)
				{
					continue;
				}
				else
				{
					iCountInDiagLeftUp --;
				}
			}
			
			if(iCountInDiagLeftUp > 0)
			{
				iScoreInDiagLeftUp+=(int)Mathf.Pow(iCountInDiagLeftUp, fScorePowerRate);
			}
			else
			{
				iScoreInDiagLeftUp-=(int)Mathf.Pow(-iCountInDiagLeftUp, fScorePowerRate);
			}
		}
		
		int iScore = iScoreInX + iScoreInY + iScoreInDiagRightUp + iScoreInDiagLeftUp;
		
		return iScore;		
	}

	/// <summary>
	/// Whole-board tally without the exponent: from every non-empty cell where five cells fit
	/// toward higher x and y, it counts own minus opposing stones over the horizontal, vertical and
	/// rising diagonal runs of five and sums them.
	/// </summary>
	private int GetScore(define.eCamp ec)
	{
		int iYSize = m_pOmokCtrl.GetYSize();
		int iXSize = m_pOmokCtrl.GetXSize();
		
		int iMinI = -(iXSize - 1)/2;
		int iMaxI = -iMinI;
		
		int iMinJ = -(iYSize - 1)/2;
		int iMaxJ = -iMinJ;
		
		int iScore = 0;
		//우측 방향 돌아나감
		for(int j = iMinJ; j <= iMaxJ - 4; j ++)
		{
			for(int i = iMinI; i <= iMaxI - 4 ; i ++)
			{
				//검사 시작점이 비어있으면 넘어간다
				if(m_pOmokCtrl.GetElem(i,j).m_eCamp == define.eCamp.NUM_OF_CAMP)
				{
					continue;
				}
				
				int iACount = 0;
				for(int c=0; c<5; c++)
				{
					OmokCtrl.Elem e = m_pOmokCtrl.GetElem(i+c, j);
					
					if(e.m_eCamp == ec)
					{
						iACount ++;
					}
					else if(e.m_eCamp != define.eCamp.NUM_OF_CAMP)
					{
						iACount --;
					}
					
					e = m_pOmokCtrl.GetElem(i, j+c);
					
					if(e.m_eCamp == ec)
					{
						iACount ++;
					}
					else if(e.m_eCamp != define.eCamp.NUM_OF_CAMP)
					{
						iACount --;
					}
					
					e = m_pOmokCtrl.GetElem(i+c, j+c);
					
					if(e.m_eCamp == ec)
					{
						iACount ++;
					}
					else if(e.m_eCamp == define.eCamp.NUM_OF_CAMP)
					{
						continue;
					}
					else
					{
						iACount --;
					}						
				}
				
				iScore += iACount;
			}
		}
		
		return iScore;
	}
}
