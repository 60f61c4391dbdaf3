using UnityEngine;

/// <summary>
/// Screens sit at different places in one scene. The GUI camera jumps between them behind a fader
/// panel, with input blocked during the move.
/// </summary>
public class MainMenuCameraMovement : MonoBehaviour 
{
	static internal MainMenuCameraMovement instance;
	
	static internal Transform GUICameraTransform;
	
	static internal UIManager uiManager;
	
	static internal float fadeInTime = 0.2f;
		
	public UIPanel faderPanel;
	

	private Vector3 previousCameraPos;
	private Vector3 currentCameraPos;
	
	
	private Vector3 targetObjectPos;
	

	void Awake()
	{
		instance = this;
		GUICameraTransform = GameObject.Find("GUI Camera").transform;
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		
	}
	
	void Start()
	{
		// The fader starts visible so the first frame is covered, then fades out after fadeInTime.
		faderPanel.renderer.enabled = true;
		this.Invoke("FadeOutFader",fadeInTime);
	}

    internal void SemiFadeInFader()
    {
        //block the screen
        uiManager.blockInput = true;
        
        //bring the fader panel to show 
        faderPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
    }

	 
	internal void FadeInFader()
	{
		//block the screen
		uiManager.blockInput = true;
		
		//bring the fader panel to show 
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
	}
	
	
	/// <summary>
	/// The camera moves at fadeInTime and the fade out starts 0.1 s later, so the jump happens
	/// while the panel covers the screen.
	/// </summary>
	internal void FadeInOutFader()
	{
		//block the screen
		uiManager.blockInput = true;
		
		//bring the fader panel to show 
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		
		// fade it out after fadeInTime
		this.Invoke("FadeOutFader",fadeInTime + 0.1f);
	}
	 
	
	internal void FadeOutFader()
	{
		//bring the fader panel to hide 
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
			
        // Input stays blocked for 0.2 s more while the panel hides.
        this.Invoke("EnableInput" , 0.2f);
	}
	
    void EnableInput()
    {
        uiManager.blockInput = false;
    }

	internal void FadeOutFader(float delay)
	{
		this.Invoke("FadeOutFader",delay);
	}
	
	/// <summary>
	/// Keeps the camera's z, so only x and y follow the target. This throws if no object has that
	/// name.
	/// </summary>
	internal void MoveCameraTo(string _objectName)
	{
		//get the position of the object
		targetObjectPos = GameObject.Find(_objectName).transform.position;
		
		//fix the z axis 
		targetObjectPos = new Vector3(targetObjectPos.x, targetObjectPos.y, GUICameraTransform.position.z);
		
		//fade in then fade out
		FadeInOutFader();
		
		//move camera in between after fade in
		this.Invoke("_MoveCameraTo",fadeInTime);
	}
	
	void _MoveCameraTo()
	{
        previousCameraPos = transform.position;

		GUICameraTransform.position = targetObjectPos;
		
		currentCameraPos = transform.position;
	}
	
	internal void GoToPreviousScreen()
	{
		//fade in then fade out
		FadeInOutFader();
		
		//move camera in between after fade in
		this.Invoke("_GoToPreviousScreen",fadeInTime);
		
	}
	
	void _GoToPreviousScreen()
	{
		// Keeps the camera's own z, as MoveCameraTo does.
		Vector3 tempPosition = new Vector3(previousCameraPos.x,previousCameraPos.y,GUICameraTransform.position.z);
		
		previousCameraPos = transform.position;
		
		GUICameraTransform.position = tempPosition;
		
		currentCameraPos = transform.position;
	}
}
