using UnityEngine;


public class rotateBall : MonoBehaviour {
	public int ballflag = 0;	//最初のFire入力の検知用変数
	public int ballflag1 = 0;	//往復を繰り返す用の変数
	public float value = 0.0f;
	bool pushed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The press is kept for the next physics step, which may not run in every frame.
		if(Input.GetButtonDown("Fire1"))
		{
			pushed = true;
		}
	}

	void FixedUpdate () {
		if(pushed)
		{	
			pushed = false;
			// The first press starts the swing; the second press zeroes the velocity.
			ballflag++;			//ボタンが入力されるたびに値が1ずつ足されていく
			if(ballflag==2){
				this.GetComponent<Rigidbody>().velocity = Vector3.zero;	//ボタンが2たび入力されるとイベント開始
			}
		}
		// value counts 0 to 10 in 0.1 steps, so each half swing takes about 100 physics steps.
		if(ballflag==1){	//ボールを往復させる


			if(ballflag1==0){
				value+=0.1f;
				transform.Rotate(Vector3.up*Time.deltaTime*10f);
			}
			if(ballflag1==1){
				value -= 0.1f;
				transform.Rotate(Vector3.down*Time.deltaTime*10f);
			}

			if(value>=10.0f){//10以上になったら逆回転
				ballflag1=1;
			}
			if(value<=0.0f){//0以下になったら正回転
				ballflag1=0;
			}

		}
	}
}
