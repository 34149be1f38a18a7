using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the screens: a stack of panels, each a fresh copy of its state's prefab.
/// </summary>
public class GameNavigationController : Singleton<GameNavigationController>
{
	public enum GameState
	{
		MainMenu,
		SelectionScene,
		MixingScene,
		PouringScreen,
		BakingScreen,
		DecorationScene,
		flowerDeco,
		heartDeco,
		WatchVideoPopUp,
		Store,
		CongratzPopup
	}

	/// <summary>
	/// One panel prefab per state, in the order of GameState.
	/// </summary>
	public BasePanel[] panels;
	public List<BasePanel> stack = new List<BasePanel>();

	void Start()
	{
		PushPanel(GameState.MainMenu);
	}

	public void PushPanel(GameState state)
	{
		BasePanel panel = Instantiate(panels[(int)state]);
		stack.Add(panel);
		ShowTop();
	}

	/// <summary>
	/// Closes the popup on top; over a plain screen it does nothing.
	/// </summary>
	public void PopMenu()
	{
		if (stack.Count > 0 && stack[stack.Count - 1].isPopup)
		{
			Close(stack.Count - 1);
		}
	}

	public void PopMenuToState(GameState state)
	{
		int index = stack.FindLastIndex(panel => panel.state == state);
		if (index >= 0)
		{
			Close(index + 1);
		}
	}

	void Close(int from)
	{
		for (int i = stack.Count - 1; i >= from; i--)
		{
			Destroy(stack[i].gameObject);
			stack.RemoveAt(i);
		}
		ShowTop();
	}

	/// <summary>
	/// The top panel is shown, and every panel under it down to the first one that is not a popup.
	/// </summary>
	void ShowTop()
	{
		bool covered = false;
		for (int i = stack.Count - 1; i >= 0; i--)
		{
			stack[i].gameObject.SetActive(!covered);
			covered = covered || !stack[i].isPopup;
		}
	}
}
