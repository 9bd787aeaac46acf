// The host's part of the game: Unity's scene and input system are not here, so this builds the few
// scene objects the scripts find by name, runs frames, turns typed commands into the engine's
// events and prints what the visible screens show.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class OmokHost : System.IDisposable
{
	public const float FRAME_SEC = 1.0f / 60.0f;

	private readonly List<GameObject> m_tRoots = new List<GameObject>();
	private GameObject m_pUICamera;
	private GameObject m_pMainCamera;

	public bool m_IsQuit = false;

	public OmokHost()
	{
		GameObject pUI = NewRoot("UI");
		m_pUICamera = NewChild(pUI, "Camera");
		m_pUICamera.AddComponent<Camera>();

		GameObject pPan = NewRoot("OmokPanCamera");
		pPan.AddComponent<Camera>();

		m_pMainCamera = new GameObject("Main Camera");
		m_pMainCamera.AddComponent<Camera>();
		NewChild(m_pMainCamera, "BgAudioRoot");
		NewChild(m_pMainCamera, "EnvAudioRoot");
		GameObject pEffect = NewChild(m_pMainCamera, "EffectAudioRoot");
		for (int i = 0; i < 4; ++i) NewChild(pEffect, "Effect" + i);
		m_tRoots.Add(m_pMainCamera);
		// MainFw starts last, once every object it looks up by name exists.
		m_pMainCamera.AddComponent<MainFw>();

		Settle();
	}

	private GameObject NewRoot(string tName)
	{
		GameObject pObj = new GameObject(tName);
		m_tRoots.Add(pObj);
		return pObj;
	}

	private static GameObject NewChild(GameObject pParent, string tName)
	{
		GameObject pObj = new GameObject(tName);
		pObj.transform.parent = pParent.transform;
		return pObj;
	}

	/// <summary>
	/// Runs frames until the screens stop sliding; false once the game has quit.
	/// </summary>
	public bool Settle(KeyCode eKeyUp = KeyCode.None)
	{
		for (int i = 0; i < 3000 && !m_IsQuit; ++i)
		{
			m_IsQuit = !StandIn.StepFrame(FRAME_SEC, i == 0 ? eKeyUp : KeyCode.None);
			if (i >= 90 && !IsSliding()) break;
		}
		return !m_IsQuit;
	}

	private bool IsSliding()
	{
		foreach (Component c in m_pUICamera.GetComponentsInChildren(typeof(SpringPanel)))
		{
			if ((c as SpringPanel).enabled) return true;
		}
		return false;
	}

	/// <summary>
	/// The screens that show now: UI roots under the UI camera that are active and not on the
	/// UnVisible layer.
	/// </summary>
	public List<GameObject> GetVisibleScreens()
	{
		List<GameObject> tList = new List<GameObject>();
		if (m_IsQuit) return tList;
		int iUnVisible = LayerMask.NameToLayer("UnVisible");
		for (int i = 0; i < m_pUICamera.transform.GetChildCount(); ++i)
		{
			GameObject pObj = m_pUICamera.transform.GetChild(i).gameObject;
			if (pObj.activeInHierarchy && pObj.layer != iUnVisible) tList.Add(pObj);
		}
		return tList;
	}

	/// <summary>
	/// An active object under a visible screen, by its path from the screen's root.
	/// </summary>
	public GameObject FindVisible(string tPath)
	{
		string[] tNames = tPath.Split('/');
		foreach (GameObject pScreen in GetVisibleScreens())
		{
			if (pScreen.name != tNames[0]) continue;
			Transform pTr = pScreen.transform;
			for (int n = 1; n < tNames.Length && null != pTr; ++n)
			{
				Transform pNext = null;
				for (int i = 0; i < pTr.GetChildCount(); ++i)
				{
					Transform pCh = pTr.GetChild(i);
					if (pCh.name == tNames[n] && pCh.gameObject.activeInHierarchy) { pNext = pCh; break; }
				}
				pTr = pNext;
			}
			if (null != pTr) return pTr.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Delivers a click as NGUI does: to the object itself, then as the button message to the
	/// main camera.
	/// </summary>
	public bool Click(string tPath)
	{
		GameObject pObj = FindVisible(tPath);
		if (null == pObj) return false;
		pObj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		m_pMainCamera.SendMessage("OnClick", pObj);
		Settle();
		return true;
	}

	/// <summary>
	/// The Android back key, up for one frame.
	/// </summary>
	public bool Back() { return Settle(KeyCode.Escape); }

	public string Render()
	{
		StringBuilder tOut = new StringBuilder();
		foreach (GameObject pScreen in GetVisibleScreens())
		{
			tOut.Append("== ").Append(pScreen.name).Append('\n');
			Render(pScreen.transform, pScreen.name, tOut);
		}
		return tOut.ToString();
	}

	private static void Render(Transform pTr, string tPath, StringBuilder tOut)
	{
		// A widget faded out to nothing does not show.
		UIWidget pWidget = pTr.gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
		if (null != pWidget && pWidget.alpha > 0.01f)
		{
			UILabel pLabel = pWidget as UILabel;
			if (null != pLabel && !string.IsNullOrEmpty(pLabel.text)) tOut.Append(tPath).Append(": ").Append(pLabel.text).Append('\n');
			if (pWidget is UISprite) tOut.Append(tPath).Append(" [sprite]\n");
		}
		for (int i = 0; i < pTr.GetChildCount(); ++i)
		{
			Transform pCh = pTr.GetChild(i);
			if (pCh.gameObject.activeInHierarchy) Render(pCh, tPath + "/" + pCh.name, tOut);
		}
	}

	/// <summary>
	/// Ends the scene as the engine does at exit, so MainFw.OnDestroy closes the store.
	/// </summary>
	public void Dispose()
	{
		if (m_IsQuit) return;
		m_IsQuit = true;
		foreach (GameObject pObj in m_tRoots) Object.Destroy(pObj);
	}
}
