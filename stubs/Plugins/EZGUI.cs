// Stand-in for the EZ GUI library's UIButton and UIPanelManager (outside code that is not here):
// own code, only the members the scripts call.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color Color = Color.white;
}

/// <summary>A panel that the manager brings in and dismisses.</summary>
public class UIPanel : MonoBehaviour
{
}

/// <summary>Shows one of its child panels at a time.</summary>
public class UIPanelManager : MonoBehaviour
{
	public UIPanel CurrentPanel;

	/// <summary>Shows the child panel of that name and hides the one shown before.</summary>
	public void BringIn(string panelName)
	{
		foreach (Transform child in transform)
		{
			UIPanel panel = child.GetComponent<UIPanel>();
			if (panel == null || panel.name != panelName) continue;
			if (CurrentPanel != null) CurrentPanel.gameObject.SetActiveRecursively(false);
			panel.gameObject.SetActiveRecursively(true);
			CurrentPanel = panel;
			return;
		}
		Debug.LogWarning("No panel " + panelName);
	}
}
