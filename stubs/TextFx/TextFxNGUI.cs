// Stand-in for TextFx's NGUI text effect: a UILabel whose SetText sets the text; its animation manager plays nothing.
namespace TextFx
{
	public class TextFxNGUI : UILabel
	{
		readonly TextFxAnimationManager mAnimationManager = new TextFxAnimationManager();

		public TextFxAnimationManager AnimationManager { get { return mAnimationManager; } }

		public void SetText(string text)
		{
			this.text = text;
		}
	}

	/// <summary>The text animation of a TextFxNGUI: the text is shown whole at once, so playing does nothing.</summary>
	public class TextFxAnimationManager
	{
		public void PlayAnimation(float delayOffset = 0f, int animationIndex = 0) { }
	}
}
