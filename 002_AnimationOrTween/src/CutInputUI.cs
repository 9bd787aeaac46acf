using UnityEngine;


/// <summary>
/// Input-blocking overlay shared by several requesters through a static reference count, so it
/// stays visible until every request that showed it has hidden it.
/// </summary>
public class CutInputUI : UI
{
    /// <summary>
    /// The count is static, so it is shared across all instances.
    /// </summary>
    static int  ms_iRefCount = 0;

    public CutInputUI(uidefine.eUIID eID, GameObject pContainer, ClientFw pFW, int iVisibleLayer, int iUnVisibleLayer)
        : base(eID, pContainer, pFW, iVisibleLayer, iUnVisibleLayer)
    {
        
    }

    // Init
    public override void Reset()
    {

    }

    // Update Function(Overriding)
    protected override void OnUpdate(float dt)
    {

    }

    // Update Contents
    public override void UpdateContents()
    {
    }

    //프로토콜 핸들에서 유저의 프로토콜 업데이트
    public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg)
    {

    }

    //Open
    public override void SetVisibleStart(bool Is)
    {
        // 암전효과로 표시된 UI가 다중 접두하면, 숨기길때 숨기고
        // 이미 출력중이면 그냥 넘어간다
        if(Is)
        {
            ++ms_iRefCount;
            SetVisible(true);
        }
        else
        {
            --ms_iRefCount;
            // The count can drop below zero if hides outnumber shows, and a later show then only
            // brings it back toward zero. For example, at -1 a show raises it to 0 while the panel
            // is still made visible.
            if (ms_iRefCount <= 0)
            {
                SetVisible(false);
            }
        }
    }
}
