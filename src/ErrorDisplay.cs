/*
 * Collects the text of each log message into one growing string while enabled and, when Log is
 * true, draws it as a label inside an IMGUI scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorDisplay : MonoBehaviour
{
	private string m_logs;
	public bool Log;
	private Vector2 m_scroll;
	
	internal void OnEnable()
	{
		Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
	}
	
	internal void OnDisable()
	{
		Application.RegisterLogCallback(null);
	}
	
	void HandleLog (string logString, string stackTrace, LogType type)
	{
		m_logs += logString + "\n";
	}
	
	internal void OnGUI()
	{
		if (!Log)
		{
			return;
		}
		
		m_scroll = GUILayout.BeginScrollView(m_scroll);
		GUILayout.Label(m_logs);
		GUILayout.EndScrollView();
	}
}
