using UnityEngine;

public class PingPongMove : MonoBehaviour {
	public float value = 0.0f;					//カウント変数
	bool flag = false;							//フラグ
	public float maxValue = 1.0f;				//最大値
	public float changeSpeed = 1.0f;			//加算していく値
	public int push;
	float time;
	// Use this for initialization
	void Start () {
		flag = false;
		value = 0.0f;
		time = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		//カウント開始のフラグが経っていたら
		if(flag)
		{
			time += Time.deltaTime;
			//mathf.sinで値を往復させる
			value = changeSpeed * Mathf.PingPong(Mathf.Sin(time * 180 * Mathf.Deg2Rad / maxValue), maxValue);
		}
	}

	//メソッド
	public void Push()
	{
		//クリックしたら値を加算してくようにする
		flag = true;	//フラグ
	}

	/// <summary>
	/// Stopping freezes value at its last reading, so the gauge keeps the power chosen.
	/// </summary>
	public void End(){
		flag = false;	//フラグ
	}
}
