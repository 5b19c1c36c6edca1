using UnityEngine;
using System.Collections.Generic;

public class GestureSample
{
	public GestureType GestureType;
}
