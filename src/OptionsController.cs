using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class OptionsController : MonoBehaviour {

	static string STR_QUALITY = "GraphicQuality";

	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	
	public  int   fps       = 60;
	public  float updateInterval  = 0.5f;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	private string formattedFPS = string.Empty;

	//Assets
	public Text fpsText;

	public Text qualityText;

	private GManager gm;
	
	public void Init() {

	}
	
	
	// Use this for initialization
	void Start ()
	{
		
		// vSyncCount must be 0 or targetFrameRate is ignored on most platforms.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = fps;
		timeleft = updateInterval;
		
		gm = FindObjectOfType<GManager>();

		//Get settings
		int graphicQuality = PlayerPrefs.GetInt(STR_QUALITY, 1);

		// Any stored value other than 0 is treated as HIGH.
		if(graphicQuality==0) {
			gm.graphicQuality = GManager.GraphicQuality.LOW;
			qualityText.text = "CURRENT QUALITY LOW";
			Camera.main.gameObject.GetComponent<BloomFX>().enabled = false;
			Camera.main.gameObject.GetComponent<BloomOptimized>().enabled = false;
		} else {
			gm.graphicQuality = GManager.GraphicQuality.HIGH;
			qualityText.text = "CURRENT QUALITY HIGH";
			Camera.main.gameObject.GetComponent<BloomFX>().enabled = true;
			Camera.main.gameObject.GetComponent<BloomOptimized>().enabled = true;
		}
		
	}
	
	void Awake () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = fps;
	}
	
	// Update every frame
	void Update ()
	{
		// Interval ended - update GUI text and start new interval
		timeleft -= Time.deltaTime;
		// Adds this frame's instantaneous FPS; dividing by frames later gives the average, e.g.
		// frames of 0.016s and 0.020s average to about 56.25.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// The text refreshes once per updateInterval, 0.5s by default, not every frame.
		if (timeleft <= 0.0)
		{
            float fpsfraction = (accum/frames);
			formattedFPS = string.Format("{0:F2} FPS",fpsfraction);

			fpsText.text = "FPS " + formattedFPS;

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
			
		}
	}
	
	/// <summary>
	/// Applies HIGH quality now and stores 1 so Start restores it on the next launch.
	/// </summary>
	public void SetHIGH() {
		gm.graphicQuality = GManager.GraphicQuality.HIGH;
		qualityText.text = "CURRENT QUALITY HIGH";
		Camera.main.gameObject.GetComponent<BloomFX>().enabled = true;
		Camera.main.gameObject.GetComponent<BloomOptimized>().enabled = true;
		
		PlayerPrefs.SetInt(STR_QUALITY,1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Applies LOW quality now and stores 0 so Start restores it on the next launch.
	/// </summary>
	public void SeLOW() {
		gm.graphicQuality = GManager.GraphicQuality.LOW;
		qualityText.text = "CURRENT QUALITY LOW";
		Camera.main.gameObject.GetComponent<BloomFX>().enabled = false;
		Camera.main.gameObject.GetComponent<BloomOptimized>().enabled = false;
		
		PlayerPrefs.SetInt(STR_QUALITY,0);
		PlayerPrefs.Save();
	}
	
	
}
