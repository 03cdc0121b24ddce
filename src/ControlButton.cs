/// <summary>
/// The on-screen control buttons; NewbieGuide casts 0 to Jump and 1 to Slide.
/// </summary>
public enum ControlButton
{
	Jump = 0,
	Slide = 1,
	All
}
