namespace RALRIVEL
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    /// <summary>
    /// Expand button trigger action.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ExpandButtonTriggerAction : TriggerAction<Button>
    {
        /// <summary>
        /// Invokes action.
        /// </summary>
        /// <param name="button">Button.</param>
        protected async override void Invoke(Button button)
        {
            // The button shrinks to 95% over 50 ms, then returns over 50 ms. This gives a 100 ms
            // press pulse, and the awaits keep the two steps from overlapping.
            await button.ScaleTo(0.95, 50, Easing.CubicOut);
            await button.ScaleTo(1, 50, Easing.CubicIn);
        }
    }
}
