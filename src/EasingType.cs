using UnityEngine;
using System.Collections.Generic;

public enum EasingType
{
	Linear,
	InCubic,
	OutCubic,
	InOutCubic,
	OutElasticSmall,
	InElasticSmall,
}
