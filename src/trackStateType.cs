/// <summary>
/// Crop kind; the values are the crop indices 0..3, the order of LaneController.coltureObjects and fruits.
/// </summary>
public enum trackStateType
{
	apple,
	grapes,
	peaces,
	citrus,
}
