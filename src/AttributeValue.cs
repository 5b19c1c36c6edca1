using UnityEngine;
using System.Collections.Generic;

public class AttributeValue
{
	public float valueF;
}
