using UnityEngine;
using System.Collections.Generic;

public class SimpleGameMenu
{
	public SimpleGameMenu(string name, List<GameMenuButton> buttons) { throw new System.NotImplementedException(); }
	public void draw() { throw new System.NotImplementedException(); }
	public Easing clear() { throw new System.NotImplementedException(); }
	public void destroy() { throw new System.NotImplementedException(); }
}
