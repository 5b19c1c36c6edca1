using UnityEngine;

/// <summary>
/// The logic side of a GameUnit: pause stops its scripts, tearDown unlinks the unit from its object.
/// </summary>
public class RPGUnit
{
	private GameUnit unit;
	
	public RPGUnit(GameUnit _unit)
	{
		unit = _unit;
	}
	
	public void pause()
	{
		foreach (MonoBehaviour b in unit.gameObject.GetComponentsInChildren<MonoBehaviour>())
			b.enabled = false;
	}
	
	/// <summary>
	/// After this the object no longer leads back to the unit, so nothing can hand it to the pool.
	/// </summary>
	public void tearDown()
	{
		GameUnitConnector connector = unit.gameObject.GetComponent<GameUnitConnector>();
		if (connector != null)
			connector.gameUnit = null;
	}
}
