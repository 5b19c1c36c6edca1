using UnityEngine;

/// <summary>
/// The player unit: idle and run, the run's sustainability, score bonuses, swipes to the lane
/// controller, and picking up fruit and mounting the tractor on contact.
/// </summary>
public class PlayerClass : MonoBehaviour
{
	public Animator anim;
	public bool hasTrattore;
	public bool onTrattore;
	public bool inIdle = true;
	/// <summary>
	/// The run's sustainability, 0..100; the match ends when it reaches 0.
	/// </summary>
	public float sustainabilityValue = 100f;
	private bool interfaceActive;
	
	void Update()
	{
		// destroyTrattore clears hasTrattore only; the rider is off with it.
		if (!hasTrattore)
			onTrattore = false;
		
		if (!interfaceActive || inIdle)
			return;
		
		LaneController lc = GamePlayManager.gameLaneController;
		foreach (GestureSample g in GesturesTracker.getGestures())
		{
			if (g.GestureType == GestureType.SwipeLeft)
			{
				anim.leftjump();
				lc.left = true;
			}
			else if (g.GestureType == GestureType.SwipeRight)
			{
				anim.rightjump();
				lc.right = true;
			}
			else if (g.GestureType == GestureType.SwipeUp && !lc.jumping)
			{
				anim.jump();
				lc.jump = true;
			}
		}
	}
	
	public void initPlayerInterface()
	{
		interfaceActive = true;
	}
	
	public void tearDownPlayerInterface()
	{
		interfaceActive = false;
	}
	
	public void run()
	{
		inIdle = false;
		anim.run();
		GamePlayManager.gameLaneController.SetGlobalPlayerSpeed(GamePlayManager.currentDifficulty.playerSpeed);
	}
	
	public void idle()
	{
		inIdle = true;
		anim.idle();
		GamePlayManager.gameLaneController.SetGlobalPlayerSpeed(0f);
	}
	
	/// <summary>
	/// Calls playerDead once, when the meter first reaches 0.
	/// </summary>
	public void sustainability(float amount)
	{
		if (sustainabilityValue <= 0)
			return;
		sustainabilityValue = Mathf.Clamp(sustainabilityValue + amount, 0f, 100f);
		if (sustainabilityValue <= 0)
			GamePlayManager.playerDead();
	}
	
	/// <summary>
	/// Adds the unit's Attributes/Score (if it has one) to the profile's Resources/Score.
	/// </summary>
	public void bonus(GameUnit unit)
	{
		AttributeValue score;
		if (unit != null && unit.gameObject.GetComponent<GameUnitConnector>()["Attributes"].TryGetValue("Score", out score))
			PlayerProfileManager.currentPlayer.playerStats["Resources"]["Score"].valueF += score.valueF;
	}
	
	/// <summary>
	/// Also reached by the ridden tractor's collider, which is a child of the player.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		for (Transform t = other.transform; t != null; t = t.parent)
		{
			FruitBehaviour fruit = t.GetComponent<FruitBehaviour>();
			if (fruit != null)
			{
				// A picked fruit stays hidden until the pool hands it out again, and gives nothing more.
				if (fruit.renderers.Count > 0 && !fruit.renderers[0].enabled)
					return;
				t.gameObject.SendMessage("OnPickUp", SendMessageOptions.DontRequireReceiver);
				bonus(t.GetComponent<GameUnitConnector>().gameUnit);
				return;
			}
			TrattoreBehaviour trattore = t.GetComponent<TrattoreBehaviour>();
			if (trattore != null)
			{
				if (!hasTrattore)
					mountTrattore(trattore);
				return;
			}
		}
	}
	
	/// <summary>
	/// The tractor goes under the player, facing the way the chunk placed it, and the player is raised onto it.
	/// </summary>
	void mountTrattore(TrattoreBehaviour trattore)
	{
		hasTrattore = true;
		onTrattore = true;
		anim.jumpToTrattore();
		trattore.transform.parent = transform;
		trattore.transform.localPosition = new Vector3(0f, -trattore.seatHeight, 0f);
		trattore.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
		GamePlayManager.gameLaneController.SetPlayerVerticalOffsetTrattore(trattore.seatHeight);
	}
}
