/*
 * Lists event triggers; hover, press, activate and select also come in True and False forms.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Standard event notification triggers.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
