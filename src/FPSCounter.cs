/*
 * Shows the frame rate on a label, averaged over real-time windows of at least half a second.
 */
using UnityEngine;



public class FPSCounter : MonoBehaviour
{
    const float INTERVAL = 0.5f;   // フレームレートを表示する間隔(秒) 
    float oldTime;                 // フレームレートを計測した時刻 
    int frame;                     // 計測間隔中のフレーム数 
    float frameRate;               // 計測したフレームレート 

    [SerializeField] UILabel label;
	
    //-----------------------//

	void Start()
	{
	    this.oldTime = Time.realtimeSinceStartup;
	}
	
	//-----------------------//
	void Update()
	{
	    this.frame++;
        float t = Time.realtimeSinceStartup - this.oldTime;
	    if (t >= INTERVAL) {
            // Example: 31 frames over 0.52 s gives about 59.6. Real time keeps the figure right
            // even when Time.timeScale changes.
            this.frameRate = this.frame / t;
            this.label.text = this.frameRate.ToString();
            
            this.oldTime = Time.realtimeSinceStartup;
            this.frame = 0;
	    }
	}
	
	//-----------------------//
}
