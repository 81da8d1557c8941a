/*
 * Handles three UI buttons: one shows or hides the options panel, one flips the window's
 * always-on-top state (starting from on), and one quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour {

	[SerializeField]
	private GameObject m_optionsUI;

	[SerializeField]
	private AlwaysOnTop m_alwaysOnTopScript;

	private bool _onTop = true;

	public void OnShowClick()
	{
		m_optionsUI.SetActive(!m_optionsUI.activeSelf);
	}

	public void OnTopClick()
	{
		_onTop = !_onTop;
		m_alwaysOnTopScript.AssignTopmostWindow("Ixdevia3D", _onTop);
	}

	public void OnExitClick()
	{
		UnityEngine.Application.Quit();
	}
}
