/*
 * A loading-screen panel that, when built, shows the loading text and tip for the framework's
 * language and hides the other language's pair, then only toggles visibility.
 */
using UnityEngine;


public class LoadingUI : UI
{
	public LoadingUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer) : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
	{
		// Only Korean and English are handled; for any other language none of the four children is
		// touched, so they keep whatever active state the container gave them.
		switch(pFW.GetLanguage())
		{
			case define.eLang.KOREAN:
			{
				Find.FindChildObject(pContainer, "LoadingText_k").SetActive(true);
				Find.FindChildObject(pContainer, "LoadingText_e").SetActive(false);
				Find.FindChildObject(pContainer, "Tip_k").SetActive(true);
				Find.FindChildObject(pContainer, "Tip_e").SetActive(false);
				break;
			}
			case define.eLang.ENGLISH:
			{
				Find.FindChildObject(pContainer, "LoadingText_e").SetActive(true);
				Find.FindChildObject(pContainer, "LoadingText_k").SetActive(false);
				Find.FindChildObject(pContainer, "Tip_e").SetActive(true);
				Find.FindChildObject(pContainer, "Tip_k").SetActive(false);
				break;
			}
		}
	}
	
	public override void Reset()
	{
	}

	protected override void OnUpdate(float dt)
	{
	}

	public override void UpdateContents()
	{
	}

	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
	{
	}
	
	public override void SetVisibleStart(bool Is)
	{
        SetVisible(Is);
	}
}
