/// <summary>
/// Easing curves: In starts slowly, Out ends slowly; the ElasticSmall curves overshoot and settle
/// with a small amplitude (about a quarter of the distance).
/// </summary>
public enum EasingType
{
	Linear,
	InCubic,
	OutCubic,
	InOutCubic,
	OutElasticSmall,
	InElasticSmall,
}
