/*
 * A UI panel whose SetVisibleStart passes straight to SetVisible; every other override is empty.
 */
using UnityEngine;


public class DataRevingUI : UI
{
	public DataRevingUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer)
        : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer){}
	
	public override void Reset(){}

	public override void UpdateContents(){}
	
    protected override void OnUpdate(float dt){}

	public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg){}
	
	/// <summary>
	/// Each call wins outright, so one hide after two shows hides the panel.
	/// </summary>
	public override void SetVisibleStart(bool Is)
	{
        SetVisible(Is);
	}
}
