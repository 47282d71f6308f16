using UnityEngine;

public class DisplayFps : MonoBehaviour
{
	int		frameCount;		// 測定フレーム数
	float	prevTime;		// FPS測定時間

	float	fps;						// レート格納

	protected GUIStyle m_guiStyle = null;	// GUI Style
	protected GUIStyleState		m_styleState;	// STYLE
};
