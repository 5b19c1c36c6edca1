using UnityEngine;
using System.Collections.Generic;

public class GameUnitConnector : MonoBehaviour
{
	public GameUnit gameUnit;
	public Dictionary<string, AttributeValue> this[string group] { get { throw new System.NotImplementedException(); } }
}
