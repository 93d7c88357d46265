/*
 * Places and clears fruit balls on a board built around a center ball, and turns the player's aim
 * into a launch force. A launched ball that touches the board becomes a RedBall at the nearest of
 * the hit object's six trigger slots. It is then linked to its neighbours through its Trigger
 * children, and launchball and isCheck are set so the next Update runs the match check. That check
 * counts the group with ConnectCheck and marks a group of three or more for removal. It then walks
 * from layer-1 balls to mark what is still attached, drops everything marked or unattached, and
 * finally clears the marks and relinks the tree. The tree, notWillDestory and isConnect fields on
 * each Ball are the shared state, and these steps must run in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallControl : MonoBehaviour {
	private static BallControl instance;

	public static BallControl _instance {
		get { return instance; }
	}

	public static bool 
		isMinus;

	/// <summary>
	/// BALL is the prefab for board balls built by ini_start_ball; launchball holds the last placed
	/// ball for the match check.
	/// </summary>
	public GameObject
		BALL, //普通球

	launchball;

	public ConnectCheck connectcheck;
	/// <summary>
	/// Raised by ini_TriggerExit_ball and consumed, then cleared, by the next Update.
	/// </summary>
	public bool isCheck;
	/// <summary>
	/// Passed to the end-of-game test and cleared right after, so it applies to one check only.
	/// </summary>
	public bool isProp;

	/// <summary>
	/// Set when a ball is fired; while it is true, neither input method reacts.
	/// </summary>
	public bool isWork; //限制生成下一个球的时间


	//触摸控制逻辑相关
	private Vector2 
	pos1,
	pos2;

	private Vector3
	lastMousePosition,
	record;

	/// <summary>
	/// Running score total shown in scoretext.
	/// </summary>
	public int asd;

	/// <summary>
	/// Points from one DoDestory pass only; reset to zero at the start of each pass.
	/// </summary>
	public static int score;
	public Text scoretext;

	private float minPower = 11000; //鼠标松开,添加的最小力

	private float maxPower = 12000; //鼠标松开,添加的最大力

	private void Awake()
	{
		// Only the first BallControl to wake is stored; later copies keep running, but _instance
		// keeps pointing at the first.
		if(instance == null)
		{
			instance = this;
		}
	}

	void Start () { 
		isMinus = false;

		// Start zeroes the total, and Update redraws it every frame.
		asd = 0;
		scoretext.text = asd.ToString("f0");
	}
		
	void Update () {
		// The check runs once, on the next Update after a ball is placed.
		if(isCheck)
		{
			// A fresh ConnectCheck is built for each check, so nothing carries over from the
			// previous shot.
			connectcheck = new ConnectCheck();
			connectcheck.create();
			CheckConnect();
			// The end-of-game test runs only after the board has been cleared.
			GameManager.Instance.Is_Game_End(isProp, false);
			isProp = false;
			isCheck = false;
		}
		scoretext.text = asd.ToString("f0");
	}


	public GameObject ini_start_ball(Vector3 pos,int place_layer,float place_angle,int place_number, Transform parent)
	{
		// Builds a board ball from BALL at a ring slot; setFruit is called with no type here,
		// while the overload below passes fruittype.
		GameObject start_ball = Instantiate(BALL,pos,Quaternion.identity);
		if(start_ball.GetComponent<Animator>()!=null)
		{
		// Only prefabs with an Animator are touched; the animator is disabled.
		start_ball.GetComponent<Animator>().enabled = false;
		}
		Ball start_ball_script = start_ball.GetComponent<Ball>();
		start_ball_script.place.layer = place_layer;
		start_ball_script.place.angle = place_angle;
		start_ball_script.place.number = place_number;
		start_ball_script.setFruit();
		// Parenting comes after Instantiate at pos, so the ball keeps its world position under
		// parent.
		start_ball.transform.parent = parent;
		return start_ball;
	}

	public GameObject ini_start_ball_with_fruits(Vector3 pos, int place_layer, float place_angle, int place_number, Transform parent, int fruittype)
	{
		GameObject start_ball = Instantiate(BALL, pos, Quaternion.identity);
		Ball start_ball_script = start_ball.GetComponent<Ball>();
		if (start_ball.GetComponent<Animator>() != null)
		{
			start_ball.GetComponent<Animator>().enabled = false;
		}
		start_ball_script.place.layer = place_layer;
		start_ball_script.place.angle = place_angle;
		start_ball_script.place.number = place_number;
		start_ball_script.setFruit(fruittype);
		start_ball.transform.parent = parent;
		return start_ball;
	}
		
	/// <summary>
	/// Turns a launched ball that hit collision into a fixed RedBall on the board and queues the
	/// match check for the next Update.
	/// </summary>
	public void ini_TriggerExit_ball(GameObject LaunchBall , GameObject collision , Transform parent)
	{
		GameObject prefeb = Resources.Load<GameObject>("Prefabs/RedBall");
		GameObject add_ball = GameObject.Instantiate(prefeb);
		if(add_ball.GetComponent<Animator>()!=null)
		{
		add_ball.GetComponent<Animator>().enabled = false;
		}
		// Placed at the trigger slot of collision nearest to the launch ball, using the
		// BallControl on the object named GameManager; that call also sets place.layer to 1 when
		// collision is the center.
		add_ball.transform.position = GameObject.Find("GameManager").GetComponent<BallControl>().CaseTriggerToPosition(LaunchBall.gameObject ,collision.gameObject, add_ball);
		add_ball.transform.parent = parent;
		add_ball.transform.rotation = new Quaternion(0,0,0,0);
		add_ball.GetComponent<Ball>().setFruit((int)LaunchBall.GetComponent<Ball>().fruit_type);
		add_ball.GetComponent<Ball>().isConnect = true;
		// notWillDestory is copied from the hit ball rather than set to true.
		add_ball.GetComponent<Ball>().notWillDestory = collision.GetComponent<Ball>().notWillDestory;
		Transform [] sonTransform = add_ball.GetComponentsInChildren<Transform>();
		// Each Trigger child links the new ball, in both directions, with whatever ball or center
		// sits at that slot.
		foreach(Transform son in sonTransform)
		{
			if(son.tag == "Trigger")
			{
				isCover(son);
			}
		}
		// Hands the new ball to check_connect_sub on the next Update.
		launchball = add_ball;
		isCheck = true;
	}

	/// <summary>
	/// Same placement as ini_TriggerExit_ball, but it leaves isConnect and notWillDestory as the
	/// prefab has them and does not set launchball or isCheck, so no match check follows.
	/// </summary>
	public void ini_TriggerExit_Aroundball(GameObject LaunchBall , GameObject collision , Transform parent)
	{
		GameObject prefeb = Resources.Load<GameObject>("Prefabs/RedBall");
		GameObject add_ball = GameObject.Instantiate(prefeb);
		if(add_ball.GetComponent<Animator>()!=null)
		{
			add_ball.GetComponent<Animator>().enabled = false;
		}
		add_ball.transform.position = GameObject.Find("GameManager").GetComponent<BallControl>().CaseTriggerToPosition(LaunchBall.gameObject ,collision.gameObject, add_ball);
		add_ball.transform.parent = parent;
		add_ball.transform.rotation = new Quaternion(0,0,0,0);
		add_ball.GetComponent<Ball>().setFruit((int)LaunchBall.GetComponent<Ball>().fruit_type);
		Transform [] sonTransform = add_ball.GetComponentsInChildren<Transform>();
		foreach(Transform son in sonTransform)
		{
			if(son.tag == "Trigger")
			{
				isCover(son);
			}
		}
	}

	/// <summary>
	/// Relinks every ball tagged Balls; run after a clear so the remaining balls point at each
	/// other again.
	/// </summary>
	public void setTree()
	{
		GameObject[] balls =  GameObject.FindGameObjectsWithTag("Balls");
		foreach(GameObject ball in balls)
		{
			Transform [] sonTransform = ball.GetComponentsInChildren<Transform>();
			foreach(Transform son in sonTransform)
			{
				if(son.tag == "Trigger")
				{
					isCover(son);
				}
			}
		}
	}

	/// <summary>
	/// Links the ball owning this trigger to the first Balls or Center collider within 0.01 units,
	/// setting the mirror slot on the other side. The pairs are right with left, right_top with
	/// left_middle and right_middle with left_top. One link ends the loop; a child named none of
	/// the six links nothing, and with no overlap the slot keeps its old value.
	/// </summary>
	public void isCover(Transform child)
	{
		Collider2D [] ball_colliders = Physics2D.OverlapCircleAll(child.position ,0.01f);
		foreach(Collider2D ball_collider in ball_colliders)
		{
			if(ball_collider.tag == "Balls")
			{
				if(child.name == "right")
				{
					child.parent.GetComponent<Ball>().tree.right = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left = child.parent.gameObject;
					break;
				}
				else if(child.name == "right_top")
				{
					child.parent.GetComponent<Ball>().tree.right_top = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left_middle = child.parent.gameObject;
					break;
				}
				else if(child.name == "right_middle")
				{
					child.parent.GetComponent<Ball>().tree.right_middle = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left_top = child.parent.gameObject;
					break;
				}

				else if(child.name == "left")
				{
					child.parent.GetComponent<Ball>().tree.left = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right = child.parent.gameObject;
					break;
				}
				else if(child.name == "left_top")
				{
					child.parent.GetComponent<Ball>().tree.left_top = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right_middle = child.parent.gameObject;
					break;
				}
				else if(child.name == "left_middle")
				{
					child.parent.GetComponent<Ball>().tree.left_middle = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right_top = child.parent.gameObject;
					break;
				}
			}
			else if(ball_collider.tag == "Center")
			{
				if(child.name == "right")
				{
					child.parent.GetComponent<Ball>().tree.right = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left = child.parent.gameObject;
					break;
				}
				else if(child.name == "right_top")
				{
					child.parent.GetComponent<Ball>().tree.right_top = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left_middle = child.parent.gameObject;
					break;
				}
				else if(child.name == "right_middle")
				{
					child.parent.GetComponent<Ball>().tree.right_middle = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.left_top = child.parent.gameObject;
					break;
				}

				else if(child.name == "left")
				{
					child.parent.GetComponent<Ball>().tree.left = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right = child.parent.gameObject;
					break;
				}
				else if(child.name == "left_top")
				{
					child.parent.GetComponent<Ball>().tree.left_top = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right_middle = child.parent.gameObject;
					break;
				}
				else if(child.name == "left_middle")
				{
					child.parent.GetComponent<Ball>().tree.left_middle = ball_collider.gameObject;
					ball_collider.gameObject.GetComponent<Ball>().tree.right_top = child.parent.gameObject;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the position of triggerball's trigger child nearest to launchball, where ball_t
	/// goes. Center triggers carry a Center_ prefix and also put ball_t on layer 1. A slot with no
	/// matching child stays at Vector3.zero and is still measured.
	/// </summary>
	public Vector3 CaseTriggerToPosition(GameObject launchball , GameObject triggerball, GameObject ball_t)
	{
		Transform [] sonTransform = triggerball.GetComponentsInChildren<Transform>();
		Vector3 [] tri_pos = new Vector3[6];
		if(triggerball.transform.tag == "Center")
		{
			ball_t.GetComponent<Ball>().place.layer = 1;
			for(int i=0;i<sonTransform.Length;i++)
			{
				if(sonTransform[i].tag =="Trigger"  && sonTransform[i].name == "Center_right")
				{
					tri_pos[0] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" && sonTransform[i].name == "Center_right_middle")
				{
					tri_pos[1] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" &&  sonTransform[i].name == "Center_right_top")
				{
					tri_pos[2] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" && sonTransform[i].name == "Center_left")
				{
					tri_pos[3] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger"  && sonTransform[i].name == "Center_left_middle")
				{
					tri_pos[4] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger"  &&  sonTransform[i].name == "Center_left_top")
				{
					tri_pos[5] = sonTransform[i].position;
				}
			}
		}
		else
		{
			for(int i=0;i<sonTransform.Length;i++)
			{
				if(sonTransform[i].tag =="Trigger"  && sonTransform[i].name == "right")
				{
					tri_pos[0] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" && sonTransform[i].name == "right_middle")
				{
					tri_pos[1] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" &&  sonTransform[i].name == "right_top")
				{
					tri_pos[2] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger" && sonTransform[i].name == "left")
				{
					tri_pos[3] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger"  && sonTransform[i].name == "left_middle")
				{
					tri_pos[4] = sonTransform[i].position;
				}
				if(sonTransform[i].tag =="Trigger"  &&  sonTransform[i].name == "left_top")
				{
					tri_pos[5] = sonTransform[i].position;
				}
			}
		}
		Vector3 LBpos = launchball.transform.position;
		float [] mag = new float [6];
		float [] sort_mag = new float [6];
		float a = 0f;
		// sort_mag keeps the distances in slot order, and mag is then sorted ascending in place,
		// so mag[0] is the shortest.
		for(int i=0;i <6;i++)
		{
			mag[i] = (tri_pos[i]-LBpos).magnitude;
			sort_mag[i] = mag[i];
		}
		for(int i=0;i<5;i++)
		{
			for(int j = (i+1);j<6;j++)
			{
				if(mag[i] > mag[j])
				{
					a = mag[i];
					mag[i] = mag[j];
					mag[j] = a;
				}
			}
		}
		// The first slot whose distance equals the minimum wins. Example: distances 2.0, 0.5, 1.2,
		// 0.9, 3.1, 2.4 give mag[0] = 0.5, which matches index 1, so right_middle is returned.
		for(int i=0; i < 6; i++)
		{
			if(mag[0]==sort_mag[i])
			{
				return tri_pos[i];
			}
		}
		// Reached only if no distance equals the minimum, as with a NaN distance.
		return Vector3.zero;
	}

	/// <summary>
	/// Always returns true; the board changes are the result.
	/// </summary>
	public bool CheckConnect()
	{
		return check_connect_sub();
	}

	/// <summary>
	/// Does nothing when no ball has been placed yet.
	/// </summary>
	private bool check_connect_sub()
	{
		if(launchball != null)
		{
			Ball launchball_script = launchball.GetComponent<Ball>();
			int number_count = connectcheck.checkConnect(launchball_script);
			if(number_count >= 3) //如果连接数量大于等于3
			{
				// Only the first number_count entries of connectcheck.ball belong to this group;
				// each is marked for removal.
				Ball[] destory_ball_pool = connectcheck.ball;
				for(int i=0;i<number_count;i++)
				{
					destory_ball_pool[i].GetComponent<Ball>().notWillDestory = false;
				}
			}
			// Order matters: DoDestory reads the isConnect marks made by DestoryNeeded.
			// RessetIsConnected clears them for the next walk. setTree then runs once the removed
			// balls have lost the Balls tag.
			DestoryNeeded();
			DoDestory(launchball);
			RessetIsConnected();
			setTree();

			// The running total asd, not this pass's score, goes to GameManager and the progress
			// UI.
			GameManager.Instance.Score = asd;
			UICircleProgress.Instance.SetData(asd);
		}

		return true;
	}

	/// <summary>
	/// Starts the attachment walk from each ball on layer 1, the layer CaseTriggerToPosition gives
	/// balls placed against the center.
	/// </summary>
	public void DestoryNeeded()
	{
		GameObject[] Balls =  GameObject.FindGameObjectsWithTag("Balls");
		for(int i=0;i<Balls.Length;i++)
		{
			if(Balls[i].GetComponent<Ball>().place.layer == 1)
			{
				Check_Connected_to_Center(Balls[i].gameObject);
			}
		}
	}

	//这是从中心球开始 
	private void Check_Connected_to_Center(GameObject ball)
	{
		// Depth-first walk. A ball marked for removal blocks the path, and isConnect serves as the
		// visited flag, so each ball is entered at most once and cycles end. Center neighbours are
		// skipped. A ball already marked isConnect before the walk, like the one just placed, is
		// not entered.
		if(ball.GetComponent<Ball>().notWillDestory == false)
		{
			return ;
		}
		else
		{
			if(ball.GetComponent<Ball>().isConnect == false)
			{
				ball.GetComponent<Ball>().isConnect = true;
			}
			else
			{
				return ;
			}
		}

		if(ball.GetComponent<Ball>().tree.right!= null  && ball.GetComponent<Ball>().tree.right.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.right);
		}

		if(ball.GetComponent<Ball>().tree.right_middle != null  && ball.GetComponent<Ball>().tree.right_middle.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.right_middle);
		}

		if(ball.GetComponent<Ball>().tree.right_top != null  && ball.GetComponent<Ball>().tree.right_top.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.right_top);
		}

		if(ball.GetComponent<Ball>().tree.left != null  && ball.GetComponent<Ball>().tree.left.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.left);
		}

		if(ball.GetComponent<Ball>().tree.left_middle!= null  && ball.GetComponent<Ball>().tree.left_middle.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.left_middle);
		}

		if(ball.GetComponent<Ball>().tree.left_top!= null  && ball.GetComponent<Ball>().tree.left_top.tag != "Center")
		{
			Check_Connected_to_Center(ball.GetComponent<Ball>().tree.left_top);
		}
	}
	/// <summary>
	/// Drops every ball marked for removal or not reached by the walk, at 88 points each. Example:
	/// a group of 3 plus 2 left hanging gives score 5 × 88 = 440, added to asd.
	/// </summary>
	public void DoDestory(GameObject launchBall)
	{
		GameObject[] Balls =  GameObject.FindGameObjectsWithTag("Balls");
		score = 0;

		for(int i=0;i<Balls.Length;i++)
		{
			if(Balls[i].GetComponent<Ball>().notWillDestory == false || Balls[i].GetComponent<Ball>().isConnect == false)
			{
				score += 88;
				// Each removed ball lowers the aim count for its fruit type by one.
				UIAim.Instance.operationManager.Reduce_Aim_Balls(Balls[i].GetComponent<Ball>().fruit_type,1);
				// The ball gets a Rigidbody2D, leaves its parent and is pushed away from the
				// launch ball with 100 times their offset.
				Balls[i].gameObject.AddComponent<Rigidbody2D>();
				Balls[i].transform.parent = null;
				Balls[i].GetComponent<Rigidbody2D>().AddForce((Vector2)(Balls[i].transform.position - launchBall.transform.position)*100f);
				// All its colliders are turned off and the main one made a trigger, so it no
				// longer touches the board while falling.
				for(int j=0;j<Balls[i].GetComponentsInChildren<CircleCollider2D>().Length;j++)
				{
					Balls[i].GetComponentsInChildren<CircleCollider2D>()[j].enabled = false;
				}
				Balls[i].GetComponent<CircleCollider2D>().isTrigger = true;
				// It lives one more second, so untagging keeps the later FindGameObjectsWithTag
				// calls in this check from counting it.
				Balls[i].tag = "Untagged";
				Balls[i].GetComponent<SpriteRenderer>().sortingOrder = Tags.SORTINT_IN_LAYER_FALLBALL;
				Destroy(Balls[i].gameObject,1f);
			}
		}

		asd += score;
	}

	/// <summary>
	/// Clears isConnect on all balls so the next walk starts with nothing visited.
	/// </summary>
	public void RessetIsConnected()
	{
		GameObject[] Balls = GameObject.FindGameObjectsWithTag("Balls");
		for(int i=0;i<Balls.Length;i++)
		{
			Balls[i].GetComponent<Ball>().isConnect = false;
		}
	}

	/// <summary>
	/// Aims and fires on PC while the cursor is above 22% of the screen height and no shot is in
	/// flight. It draws the aim line each frame and fires on left-button release; Pos_now is not
	/// read.
	/// </summary>
	public void BallControl_PC(GameObject LaunchBall,Vector3 Pos,Vector3 Pos_now)
	{
		if(Input.mousePosition.y > Screen.height*0.22000003f && !isWork)
			
		{
			// This assigns isTrigger = true and takes that value, so isTrigger is true whenever this
			// branch runs.
			bool isTrigger = LaunchBall.GetComponent<Ball>().isTrigger = true;
			// The world offset from Pos to the cursor is scaled by the cursor's screen distance
			// from Pos, over the touch-area half-diagonal, times √2; Screen.width/2 is integer
			// division.
			Vector3 direction = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - Pos) * Mathf.Sqrt(Mathf.Pow(Input.mousePosition.x - Camera.main.WorldToScreenPoint(Pos).x,2) + Mathf.Pow(Input.mousePosition.y - Camera.main.WorldToScreenPoint(Pos).y,2))/(Mathf.Sqrt(Mathf.Pow(Screen.width/2,2)+Mathf.Pow(Screen.height*Tags.TOUCHAREA_UP,2)))*Mathf.Sqrt(2);
			GameObject.Find("Launch").GetComponent<LaunchControl>().DrawAimLine(Pos , Camera.main.ScreenToWorldPoint(Input.mousePosition) , LaunchBall.GetComponent<CircleCollider2D>().radius);
			// Release fires only a ball still tagged LaunchBall.
			if(isTrigger && Input.GetMouseButtonUp(0) && LaunchBall.tag == "LaunchBall")
			{
				if (Sound.Instance.PlayVideo)
					Sound.Instance.Play("发射");
				// isWork blocks both input methods, and the mask is shown.
				isWork = true;
				UIProp.Instance.operationManager.go_Mask.SetActive(true);
				// Each shot takes one step off the AroundLaunchBalls counter.
				AroundLaunchBalls.Instance.steps_Add_AroundLaunchBalls = AroundLaunchBalls.Instance.steps_Add_AroundLaunchBalls -1;
				LaunchBall.GetComponent<Ball>().isTrigger = false;
				LaunchBall.GetComponent<Ball>().isActive = false;
				GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
				AddForce_Up(LaunchBall, direction);
			}
		}
	}



	/// <summary>
	/// Touch form of BallControl_PC. It reads the first touch, so at least one touch must be
	/// active, accepts it only at or below Screen.height × TOUCHAREA_UP, and fires when that touch
	/// ends.
	/// </summary>
	public void BallControl_Android(GameObject LaunchBall,Vector3 Pos,Vector3 Pos_now)
	{
		Touch touch = Input.touches[0];
		if(touch.position.y <= Screen.height*Tags.TOUCHAREA_UP && !isWork)
		{
			bool isTrigger = LaunchBall.GetComponent<Ball>().isTrigger = true;
			Vector3 direction = (Camera.main.ScreenToWorldPoint(touch.position) - Pos)* Mathf.Sqrt(Mathf.Pow(touch.position.x - Camera.main.WorldToScreenPoint(Pos).x,2)+Mathf.Pow(touch.position.y - Camera.main.WorldToScreenPoint(Pos).y,2))/(Mathf.Sqrt(Mathf.Pow(Screen.width/2,2)+Mathf.Pow(Screen.height*Tags.TOUCHAREA_UP,2)))*Mathf.Sqrt(2);
			GameObject.Find("Launch").GetComponent<LaunchControl>().DrawAimLine(Pos , Camera.main.ScreenToWorldPoint( touch.position) , LaunchBall.GetComponent<CircleCollider2D>().radius);
			if(isTrigger && touch.phase == TouchPhase.Ended && touch.phase != TouchPhase.Canceled && LaunchBall.tag == "LaunchBall")
			{
				if (Sound.Instance.PlayVideo)
					Sound.Instance.Play("发射");
				isWork = true;
				UIProp.Instance.operationManager.go_Mask.SetActive(true);
				AroundLaunchBalls.Instance.steps_Add_AroundLaunchBalls = AroundLaunchBalls.Instance.steps_Add_AroundLaunchBalls -1;
				LaunchBall.GetComponent<Ball>().isTrigger = false;
				LaunchBall.GetComponent<Ball>().isActive = false;
				GameObject.Find("Launch").GetComponentInChildren<LineRenderer>().enabled = false;
				AddForce_Up(LaunchBall, direction);
			}
		}
	}



	/// <summary>
	/// Force grows linearly from minPower at length 0 to maxPower at length √2 and is not clamped
	/// past that. A zero vector launches straight up at minPower, and every force is scaled by
	/// Time.deltaTime.
	/// </summary>
	private void AddForce_Bottom(GameObject LaunchBall , Vector2 direction)
	{
		float sqrt = Mathf.Sqrt(Mathf.Pow(direction.x,2)+Mathf.Pow(direction.y,2));
		float power = (sqrt)/Mathf.Sqrt(2);
		if(sqrt == 0)
		{
			LaunchBall.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1) * minPower * Time.deltaTime);
		}
		else
		{
			LaunchBall.GetComponent<Rigidbody2D>().AddForce(direction.normalized * (minPower + power*(maxPower - minPower) )* Time.deltaTime);
		}
	}

	/// <summary>
	/// Same rule, but the length is divided by the touch-area half-diagonal. Example: half that
	/// length gives power 0.5, so 11000 + 0.5 × 1000 = 11500, times deltaTime; longer vectors
	/// exceed maxPower.
	/// </summary>
	private void AddForce_Up(GameObject LaunchBall , Vector2 direction)
	{
		float sqrt = Mathf.Sqrt(Mathf.Pow(direction.x,2)+Mathf.Pow(direction.y,2));
		float power = (sqrt)/(Mathf.Sqrt(Mathf.Pow(Screen.width/2,2)+Mathf.Pow(Screen.height*Tags.TOUCHAREA_UP,2)));
		if(sqrt == 0)
		{
			LaunchBall.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1) * minPower * Time.deltaTime);
		}
		else
		{
			LaunchBall.GetComponent<Rigidbody2D>().AddForce(direction.normalized * (minPower + power*(maxPower - minPower) )* Time.deltaTime);
		}
	}
}
