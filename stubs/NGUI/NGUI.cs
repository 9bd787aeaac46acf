// Stand-in for NGUI: the widgets, panels and input components this game's scripts, layouts and host use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	static Material ms_pMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));

	public Color color = Color.white;
	public Material material = ms_pMaterial;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIFilledSprite : UISprite
{
}

public class UIDrawCall
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
}

// While enabled, moves its object's localPosition toward target; on arrival snaps to it and disables itself.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;

	void Update()
	{
		Vector3 v = transform.localPosition;
		v = v + (target - v) * System.Math.Min(1.0f, 13.0f * Time.deltaTime);
		Vector3 d = target - v;
		if (d.x * d.x + d.y * d.y + d.z * d.z <= 1.0f)
		{
			v = target;
			enabled = false;
		}
		transform.localPosition = v;
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public class UIInput : MonoBehaviour
{
	public GameObject eventReceiver;
	public UILabel label;
	public bool selected;
	public string text = "";
	public string defaultText = "";

	public void SetDefaultText(string tText) { defaultText = tText; }
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public float sliderValue = 1.0f;
}

// A click checks it. A change of isChecked is reported to eventReceiver as OnActivate(gameObject);
// checking one under radioButtonRoot unchecks the others there.
public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public Transform radioButtonRoot;
	[SerializeField] bool m_IsChecked;

	public bool isChecked
	{
		get { return m_IsChecked; }
		set
		{
			if (m_IsChecked == value) return;
			if (value && null != radioButtonRoot)
			{
				foreach (Component c in radioButtonRoot.GetComponentsInChildren(typeof(UICheckbox), true))
				{
					if (c != this) ((UICheckbox)c).isChecked = false;
				}
			}
			m_IsChecked = value;
			// A checkbox on a hidden (inactive) screen only takes the state; it reports changes once shown.
			if (null != eventReceiver && gameObject.activeInHierarchy) eventReceiver.SendMessage("OnActivate", gameObject);
		}
	}

	void OnClick() { isChecked = true; }
}

public class UITable : MonoBehaviour
{
}

public class UIHTable : MonoBehaviour
{
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
}

public class UITooltip : MonoBehaviour
{
	public Camera uiCamera;
}
