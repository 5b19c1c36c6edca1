using UnityEngine;
using System.Collections.Generic;

public enum GestureType
{
	Tap,
}
