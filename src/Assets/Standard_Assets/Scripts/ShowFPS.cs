using UnityEngine;

public class ShowFPS : MonoBehaviour {
   //用于存储最后的帧ID（比如每次启动脚本的当前时间）
   // Store the last update time.
   private float f_LastInterval;
   
   // Interval in seconds over which the fps is averaged.
   public float f_UpdateInterval = 0.5f;
   
   //这几帧的时间内计算平均值
   // Numer of frames counted over the interval given.
   private int i_Frames = 0;
   
   //计算FPS的值
   // The fps value calculated.
   private float f_Fps;
   
   //方便用的FPS输出
   // Label formatted for easy output.
   private GUIStyle labelStyle;

    // Use this for initialization
   void Start() {
        // This caps the whole application at 45 frames per second, not just this display.
        Application.targetFrameRate = 45;

        // Real time is unaffected by timeScale, so pausing the game does not skew the rate.
        f_LastInterval = Time.realtimeSinceStartup;
      i_Frames =  0;
      
      //方便输出的时候用
      // Setup the GUIStyle for easy output later.
      labelStyle = new GUIStyle();
      
      labelStyle.fontSize = 20;
      labelStyle.normal.textColor = Color.white;

   }
   void OnGUI() {
   }
   void Update()
   {
      //增加帧数计数
      // Increment the number of times update has been called.
      i_Frames++;
      
      //计算帧ID(当前恒定时间内经过的帧的情况)
      // Check if we have passed the ideal pause.
      if(Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
      {
         //计算FPS值
         // Calculate the Fps. frames/time = frames per second.
         f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
         
         //为下一次参考归零
         // Reset the frame count to enable next pause.
         i_Frames = 0;
         
         //保存上一次最后的配置（这样可以计算出现在是多长时间）
         // Store the last time check was made. (To calculate this frames start time).
         f_LastInterval = Time.realtimeSinceStartup;
      }
   }
}
