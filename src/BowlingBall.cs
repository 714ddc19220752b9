/*
 * Runs one throw of a bowling game. With no press the ball swings its aim left and right while a
 * meter needle tracks the angle. The first Fire1 press locks the aim and starts a power gauge
 * oscillating; the second locks the power and launches the ball through the Delay coroutine. About
 * seven seconds after launch, End adds the pin score to the running total, advances gamecount and
 * loads the next scene or scene 3. Static fields carry settings and progress across scene loads,
 * and an optional CSV log records presses and scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.IO;

public class BowlingBall : MonoBehaviour//玉を打つスクリプト
{
    int pushcount;
    float rotvalue;
    /// <summary>
    /// Divides 90 degrees to give the challenge aim swing width; End lowers it by 0.1 each throw,
    /// so the swing widens (4.0 gives 22.5 degrees, 3.0 gives 30).
    /// </summary>
    public static float challengeRotVal = 4.0f;
    float logRotval;
    public static float rotationVal = 0.25f;
    float powervalue;
    float logPowVal;
    public static float BallPower = 25;
    float time;
    float rotVal;
    /// <summary>
    /// Ranges 1 to 10 when changed through MeterSpeedSliderManager; both the aim and power phases
    /// run faster as it grows.
    /// </summary>
    public static int MeterSpeed = 4;
    AudioSource source;
    Rigidbody rb;
    public Text scoretext;
    public GameObject pingpongmove,meterchange, ExplainPanel;
    ScaleChange _scaleChange;
    bool sceneCangeFlag;
    public string scenelevel;
    public static int gamecount;
    public static bool challengeFlag;
    public static int challengePinScore;
    public static float angle;
    public GameObject gamereload;
    public static float PushDeltaTime;
    LineRenderer lineRenderer;
    public static int PowerGageNum;
    Transform this_transform;
    Vector3 this_pos;
    Transform cam_transform;
    Vector3 cam_pos;
    bool mainCameraRotate;
    public AudioClip KyuPinSE;
    public GameObject MeterSlider;
    public ParticleSystem CircleParticle;
    public bool Log;

    Camera mainCamera, subCamera;

    //パワーゲージ
    public float maxValue = 100f;
    public float changeSpeed = 60;
    public float speed = 100.0f;

    /// <summary>
    /// Returns the point radius away at degree on a circle, with sine on x and cosine on z, so 0
    /// degrees points along +z. Example: degree 90 and radius 5 give about (5 + 0.7 times the
    /// ball's x, 0, 0).
    /// </summary>
    public Vector3 radiusChart(float degree, float radius)//等間隔の円の理論
    {
        //度数法から弧度法に変換する
        float dx = degree * Mathf.PI / 180;
        float x = Mathf.Cos(dx) * radius;
        float z = Mathf.Sin(dx) * radius;

        return new Vector3(z + this.transform.position.x * 0.7f, 0, x);
    }

    void Awake()
    {
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        subCamera = GameObject.Find("subCamera").GetComponent<Camera>();
        mainCamera.enabled = true;
        subCamera.enabled = false;
        // The guide line and the shrinking swing divisor apply only in challenge mode on build
        // index 1; otherwise the line is hidden and the divisor is 4.
        if(challengeFlag && Application.loadedLevel == 1)
        {
            rotVal = challengeRotVal;

            lineRenderer = this.GetComponent<LineRenderer>();
            this.GetComponent<LineRenderer>().enabled = true;
            lineRenderer.SetPosition(0, this.transform.position);
        }
        else
        {
            this.GetComponent<LineRenderer>().enabled = false;
            rotVal = 4.0f;
        }

        _scaleChange = pingpongmove.GetComponent<ScaleChange>();
        // Restores the gauge setting carried across scenes in PowerGageNum.
        _scaleChange.value = PowerGageNum;

        this_transform = GetComponent<Transform>();
        this_pos = this_transform.position;
        cam_transform = mainCamera.GetComponent<Transform>();
        cam_pos = cam_transform.position;
        mainCameraRotate = false;
    }

    void Start()
    {
        sceneCangeFlag = false;
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
        pushcount = 0;
        time = 0;
        powervalue = BallPower;
        PushDeltaTime = 0;

        // The header is written only while the running total is still zero.
        if(Log&&PinScore.totalpinscore==0)StartLog();
    }

    void Update()
    {
        //チャレンジ用についたゲージを解説に入れるためチルトさせる.最初の一回のみ
        if(!mainCameraRotate && Application.loadedLevel == 2)
        {
            mainCamera.transform.eulerAngles = new Vector3(11.2f, 0, 0);
            mainCameraRotate = true;
        }

        // PushLog runs before the reset at the first press, so it logs the seconds from Start to
        // that press.
        PushDeltaTime += Time.deltaTime;

        if (Input.GetButtonDown("Fire1") && !sceneCangeFlag)
        {
            pushcount++;
            titlescript.PushCount++;
            if (pushcount == 1)
            {
                if (Log)PushLog();
                PushDeltaTime = 0;
                rb.velocity = Vector3.zero;
                time = 0;
            }
            else if (pushcount == 2)
            {
                if (challengeFlag)
                {
                    lineRenderer.enabled = false;
                }

                time = 0;
                // The launch is deferred to the coroutine; sceneCangeFlag blocks further presses
                // and starts the countdown to End.
                StartCoroutine("Delay");
                sceneCangeFlag = true;

            }

        }

        if (pushcount == 0)
        {
            // agl is the full swing width, and the ball yaws between -agl/2 and +agl/2. With
            // rotVal 4 and MeterSpeed 4, time grows by deltaTime/7, and PingPong(11.25*time, 22.5)
            // needs 2 units, about 14 seconds, per one-way sweep.
            float agl = 90 / rotVal;
            time += Time.deltaTime / (11-MeterSpeed);

            angle = Mathf.PingPong(agl / 2 * time, agl);
            this.transform.eulerAngles = new Vector3(0, angle - agl / 2, 0);

            // The needle turns by angle times rotVal, so it always spans 45 to -45 degrees
            // whatever the swing width.
            meterchange.transform.eulerAngles = new Vector3(0, 0, -angle * rotVal + 45.0f);
            
            if(challengeFlag)
            {
                lineRenderer.SetPosition(0, this.transform.position);
                lineRenderer.SetPosition(1, radiusChart(this.transform.eulerAngles.y, 5));
            }
        }

        else if (pushcount == 1)
        {
            // Dividing by 1/(MeterSpeed/5) multiplies by MeterSpeed/5; at speed 4 time advances
            // 0.8 per second.
            time += Time.deltaTime / (1f / (MeterSpeed / 5f));

            // PingPong folds negative sines to positive, so with the defaults maxValue 100 and
            // changeSpeed 60 power is 20 plus 60 times the absolute sine of time*pi/100; at time
            // 50 it peaks at 80.
            powervalue = 20f + changeSpeed * Mathf.PingPong(Mathf.Sin(time * 180f * Mathf.Deg2Rad / maxValue), maxValue);

            _scaleChange.value = changeSpeed * Mathf.PingPong(Mathf.Sin(time * 180f * Mathf.Deg2Rad / maxValue), maxValue);
        }

        if(sceneCangeFlag)
        {
            time += Time.deltaTime;
        }

        // A wall trigger also sets sceneCangeFlag, so this countdown can run without a second
        // press.
        if(time > 7f && sceneCangeFlag)
        {
            End();
            time = 0;
        }

        logRotval = -angle + 45.0f;
        // Maps power 20..80 to 0..600 for the log; logRotval is 45 minus the raw swing angle.
        logPowVal = (powervalue - 20) * 10;
    }

    void End()
    {
        // gamecount indexes ScoreStrings before it is advanced below.
        if(!challengeFlag)
        ScoreBoardScript.ScoreStrings[gamecount] = PinScore.pinscore.ToString("f0");

        PinScore.totalpinscore += PinScore.pinscore;
        gamecount++;

        challengeRotVal -= 0.1f;
        
        AddScoreLog();

        if (scenelevel == "ExtremeBowling")
        {
            Application.LoadLevel(scenelevel);
        }
        else if (challengeFlag)
        {
            // A challenge round continues only if the total beats the stored challenge score and a
            // challenge pin has dropped; otherwise scene 3 ends the run.
            if (PinScore.totalpinscore > challengePinScore && PinJudge.isChallengeClear)
            {
                challengePinScore = PinScore.totalpinscore;
                Application.LoadLevel(scenelevel);
            }
            else
            {
                Application.LoadLevel(3);
            }
        }
        else if (gamecount < 10)
        {
            Application.LoadLevel(scenelevel);
        }
        else
        {
            Application.LoadLevel(3);
        }
    }

    
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("wall"))
        {
            source.Stop();
        }
    }
    

    void OnTriggerEnter(Collider other)
    {
        // Switches to the side camera, removes the aim and power UI and blocks further presses.
        if (other.gameObject.tag == "wall")
        {
            mainCamera.enabled = false;
            subCamera.enabled = true;
            sceneCangeFlag = true;
            Destroy(pingpongmove);
            Destroy(meterchange);
            Destroy(ExplainPanel);
            Destroy(MeterSlider);

            Destroy(GameObject.Find("blackGauge"));
            Destroy(GameObject.Find("PowerGauge"));
            Destroy(GameObject.Find("MeterObject"));
            Destroy(GameObject.Find("PowerText"));
        }
    }

    void StartLog()//ログファイルの生成　
    {

        StreamWriter sw;
        // The file name is appended straight to dataPath with no separator, so '.../Assets'
        // becomes '.../AssetsLog.csv'.
        FileInfo fi = new FileInfo(Application.dataPath + "Log.csv");
        sw = fi.AppendText();
        // The header lists nine columns; PushLog fills the first four and AddScoreLog all nine.
        sw.WriteLine(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\n"
            + "TotalTime,GameTime,DeltaTime,PushCount,Score,TotalScore,Angle,Power,GameCount,"
            + Application.loadedLevelName + ",challenge:" + challengeFlag);
        sw.Flush();
        sw.Close();

    }

    void PushLog()//1回目のプッシュ時のログ
    {
        StreamWriter sw;
        FileInfo fi = new FileInfo(Application.dataPath + "Log.csv");
        sw = fi.AppendText();
        sw.WriteLine(Time.time.ToString("f2") + "," + Time.timeSinceLevelLoad.ToString("f2") + "," + PushDeltaTime.ToString("f2") + "," + titlescript.PushCount);
        sw.Flush();
        sw.Close();
    }
    void AddScoreLog()//成績
    {
        if (Log)
        {
            StreamWriter sw;
            FileInfo fi = new FileInfo(Application.dataPath + "Log.csv");
            sw = fi.AppendText();
            // Runs after End has updated the total and gamecount, so the row shows values after
            // this throw.
            sw.WriteLine(Time.time.ToString("f2") + "," + Time.timeSinceLevelLoad.ToString("f2") + "," + PushDeltaTime.ToString("F2") + "," + titlescript.PushCount +
                "," + PinScore.pinscore + "," + PinScore.totalpinscore + ","
                + logRotval.ToString("f3") + "," + logPowVal.ToString("f3") + "," + gamecount);
            sw.Flush();
            sw.Close();
        }
    }

    IEnumerator Delay()
    {
        Debug.Log("Enter");
        CircleParticle.Play();

        source.PlayOneShot(KyuPinSE);
        yield return new WaitForSeconds(0.5f);
        // Uses powervalue as frozen at the second press, applied after the sound effect's
        // half-second lead.
        rb.AddForce(transform.forward * powervalue * speed);
        source.Play();

        // Resetting time here makes End's seven seconds count from the launch.
        time = 0;
    }
}
