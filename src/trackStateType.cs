using UnityEngine;
using System.Collections.Generic;

public enum trackStateType
{
	apple,
	grapes,
	peaces,
	citrus,
}
