using UnityEngine;

/// <summary>
/// Base of every screen: the state it is shown for, and whether it is a popup shown over the screen
/// under it.
/// </summary>
public class BasePanel : MonoBehaviour
{
	public GameNavigationController.GameState state;
	public bool isPopup;
}
