namespace CommonUIManaged.UIObjects
{
	/// <summary>The effect a Bitmap plays; None is its Effect.Unknown (no fade, no animation).</summary>
	public enum UIEffects
	{
		None = -1
	}
}
