using UnityEngine;
using System.Collections.Generic;

public class SequenceState_ShowImage
{
	public SequenceState_ShowImage(string guiGroup, string texturePath, string text) { throw new System.NotImplementedException(); }
}
