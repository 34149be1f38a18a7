using UnityEngine;

/// <summary>
/// Sits on a mixing tool's parent; the tools switch it on and off.
/// </summary>
public class ToolController : MonoBehaviour
{
}
