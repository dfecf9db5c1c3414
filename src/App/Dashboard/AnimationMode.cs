namespace App.Dashboard
{
    /// <summary>
    /// The direction in which MarqueeTextControl moves its text.
    /// </summary>
    public enum AnimationMode
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }
}
