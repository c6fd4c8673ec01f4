/*
 * Runs a 2D platformer character each frame: keys become flags, updateMove turns them into
 * Rigidbody2D forces, velocity changes, ground and wall checks and jumps, and the animation
 * methods then choose a sprite from those results. A looping sequence is picked and advanced
 * first, and one-shot wall and landing sequences may then overwrite it. setSprite records the
 * final state and frame for updateMirror, and updateAnime cross-fades this sprite with a second
 * one. initState must run first, since it fills frameList and fetches the renderer and body.
 */
using System.Collections;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public bool unControl;
	public lifeManager life;    //用以死亡
	public Vector2 relife;
	public SoundManager soundM;
	/*
	Player帧图序列
	
	*/
	[System.NonSerialized]
	public ArrayList frameList=new ArrayList();//动作序列
	
	/// <summary>
	/// Parallel to frameList, but initState gives it only four entries; within this class
	/// animeState is only set to 0–3, and the landing and wall sequences use groundTime and
	/// wallTime instead.
	/// </summary>
	private ArrayList frameTimeList=new ArrayList();//动作切换时间
	public Sprite[] stayFrame;//停留序列
	public float stayTime;
	public Sprite[] moveFrame;//移动序列
	public float moveTime;
	public Sprite[] jumpFrame;//跳跃序列
	public float jumpTime;
	public Sprite[] pushFrame;//墙推序列
	public float pushTime;
	public Sprite[] groundFrame;//落地序列
	public float groundTime;
	public Sprite[] wallFrame;//墙壁序列
	public float wallTime;

	public bool[] ifFlip;//状态翻转标志序列

	private SpriteRenderer spriteRender;//渲染精灵用的组件
	private Rigidbody2D rb;//物理引擎用的参数

	public float moveMaxSpeed;//水平面最大移动速度
	public float moveAcc;//水平面加速度
	public float moveDeAcc;//水平面减速度

	/// <summary>
	/// A jump sets vertical speed to jumpSpeed[jumpCount+1], so with jumpTimes 1 (two jumps, at
	/// jumpCount 0 and 1) indices 0 to 2 are used.
	/// </summary>
	public float[] jumpSpeed;//跳跃速度
	public int jumpTimes;//最大二段跳数
	/// <summary>
	/// After a jump the ground check is skipped for this long, so ground still touched at takeoff
	/// neither clears onJump nor resets jumpCount.
	/// </summary>
	public float jumpInter;//跳跃间隔
	
	public BoxCollider2D groundChecker;//地面碰撞箱
	public BoxCollider2D wallCheckerL;//左侧墙壁碰撞箱
	public BoxCollider2D wallCheckerR;//右侧墙壁碰撞箱

	public LayerMask groundLayer;//地面层级
	public LayerMask wallLayer;//墙壁层级
	private ContactFilter2D cf;//碰撞用检查器
	private ContactFilter2D cf1;//碰撞用检查器1
	private ContactFilter2D cf2;//碰撞用检查器2
	public bool oprateFace;//面朝按键为真
	public bool moveFace;//面朝移动方向为真
	public bool animeFace;//动画中的朝向
	public bool onJump;//是否处于跳跃状态
	public bool onWallL;//是否接触左墙壁
	public bool onWallR;//是否接触右墙壁
	public int jumpCount;//二段跳计次
	public float jumpInterCount;//跳跃间隔计次

	public int moveState;//面朝状态
	public int animeState;//状态
	public int animeFrame;//帧
	
	public int onGroundFrame;
	public float onGroundCount;
	public bool onGroundState;

	public int onWallFrame;
	public float onWallCount;
	public bool onWallState;

	private float animeTimeCount;//帧计时
	private int jumpFrames;//跳跃状态等分次数
	
	public PlayerMirror[] miroPlayerList;//镜像角色表
	public SpriteRenderer otherSprite;//荒原角色图像


	public MaskManager MaskMana;//面具管理器

	public float dt;//时间资源
	public bool a;//键盘输入A
	public bool s;//键盘输入S
	public bool d;//键盘输入D
	public bool w;//键盘输入W
	public Vector2 baseSpeed;//基础速度
	/*
	地面碰撞相关
	*/
	public float coN;//检测碰撞数目
	public Collider2D[] coRes;//检测碰撞结果

    public Collider2D[] coRes1;//检测碰撞结果
    public Collider2D[] coRes2;//检测碰撞结果

	/*
	状态管理相关
	*/
	public float lastSpeedY;//上一帧速度
	public bool lastOnJumpState;//上一帧是否处于跳跃状态
	public bool lastOnWallLState;//上一帧是否接触左侧墙壁
	public bool lastOnWallRState;//上一帧是否接触右侧墙壁

	/*
	镜像角色相关
	*/
	public int curState;//当前状态
	public int curFrame;//当前帧

	//技能相关
	public bool rSkill; //右对应技能键
	public bool lSkill; //左对应技能键
	public bool rSkillDown; //右技能键
	public bool lSkillDown; //左技能键
	
	public bool rSkillUp; //右技能键
	public bool lSkillUp; //左技能键
	//隐身技能显示捏图
	public bool isShow; //是否显示
	public bool onAnime;//动画中
	public float showCount; //计数器
    private float showSpeed = 0.2f;//显示速率
    private float unshowSpeed = 0.2f;//隐藏速率
    private MaterialPropertyBlock mp;


	//状态初始化
	public void initState()
	{
		spriteRender=GetComponent<SpriteRenderer>();//获取渲染器0
		rb=GetComponent<Rigidbody2D>();//获取物理属性
		
		/*
		进入基础状态
		*/
		animeState=0;

		// The order of the Adds fixes the state indices: 0 stay, 1 move, 2 jump, 3 push, 4
		// landing, 5 wall; ifFlip and setSprite's state argument use the same numbering. The first
		// half of the jump sequence is used while rising and the second half while falling.
		frameList.Add(stayFrame);//添加静止序列
		frameTimeList.Add(stayTime);//添
		
		frameList.Add(moveFrame);//添
		frameTimeList.Add(moveTime);//添

		jumpFrames=jumpFrame.Length/2;//跳跃状态等分成两款数量的子状态
		frameList.Add(jumpFrame);//添
		frameTimeList.Add(jumpTime);//添

		frameList.Add(pushFrame);//添
		frameTimeList.Add(pushTime);//添
		
		frameList.Add(groundFrame);//添
		
		frameList.Add(wallFrame);//添



		//强制归零对应数据
		baseSpeed=new Vector2(0,0);
		
		cf.SetLayerMask(groundLayer);
		cf1.SetLayerMask(wallLayer);
		cf2.SetLayerMask(wallLayer);



	}//状态初始化结束
	/// <summary>
	/// Frame and timer are reset only when the state really changes, so calling this every frame
	/// with the same state keeps the loop playing.
	/// </summary>
	public void switchAnimeState(int state)
	{
		if(state!=animeState&&state<frameList.Count)
		{
			animeTimeCount=0;
			animeFrame=0;
			animeState=state;
		}

	}//状态切换结束
	public void updateAnimeState()
	{

		//更新状态
		if(onJump)//如果处于跳跃状态
		{
			switchAnimeState(2);
			// The landing sequence is armed on the frame the character leaves the ground;
			// onGroundState then stays true in the air, and updateOnGround plays it once onJump is
			// false again.
			if(!lastOnJumpState)
			{
				startOnGround();
			}
		}	
		else if(!onJump&&moveState==0)//未跳跃不移动
		{
			switchAnimeState(0);
		}
		else if(!onJump&&moveState!=0)//未跳跃有移动
		{
			
			if((moveState==1&&onWallR)||(moveState==-1&&onWallL))//如果处于贴墙滑落状态
			{
				switchAnimeState(3);
				if((onWallR&&!lastOnWallRState)||(onWallL&&!lastOnWallLState))
				{
					startOnWall();
				}
			}
			else
			{
				switchAnimeState(1);
			}
		}

		//更新朝向
		if(moveState==1)
		{
			// With no input the last facing is kept.
			animeFace=false;
		}
		else if(moveState==-1)
		{
			animeFace=true;
		}
		//更新监视用变量
		lastOnJumpState=onJump;
		lastOnWallLState=onWallL;
		lastOnWallRState=onWallR;

	}//状态更新结束

	public void updateFrame(float t)
	{
		if(animeState!=2)
		{
			// Looping states advance one frame each time more than the state's time has
			// accumulated, and wrap to 0 past the end.
			animeTimeCount+=t;//对动作切换计时
			//当前状态的计时条件满足之后，更换帧
			if(animeTimeCount>(float)frameTimeList[animeState])
			{
				animeTimeCount=0;
				animeFrame+=1;
			}
			if(animeFrame>=((Sprite[])frameList[animeState]).Length)
			{
				animeFrame=0;
			}	
		}
		else
		{
			// In the air the frame comes from vertical velocity, in steps of
			// jumpSpeed[jumpCount]/2/jumpFrames. With jumpSpeed 10 and jumpFrames 4 the step is
			// 1.25: vy 8 gives 6, which is above 4, so frame 0; vy 4 gives 3, so frame 1; vy 0.5
			// and -1 give 0 and -1, both frame 4; vy -5 or less gives frame 7.
			animeFrame=(int)Mathf.Floor((rb.velocity.y)/(jumpSpeed[jumpCount]/2/jumpFrames));
			if(animeFrame>jumpFrames)
			{
				animeFrame=0;
			}
			else if(animeFrame>=0)
			{
				animeFrame=jumpFrames-animeFrame;
			}
			else if(animeFrame>=-jumpFrames)
			{
				animeFrame=jumpFrames-animeFrame-1;
			}
			else
			{
				animeFrame=2*jumpFrames-1;
			}

		}
		
		setSprite(((Sprite[])frameList[animeState])[animeFrame],animeState,animeFrame);//将动作序列更新至精灵上
		//更具对应的动作翻转需要，对精灵翻转参数复制
		if(ifFlip[animeState])
		{
			spriteRender.flipX = animeFace;	
		}
		else
		{
			spriteRender.flipX = false;	
		}	
	}//帧序列更新

	//在墙上状态类
	public void updateOnWall(float t)
	{
		// Plays wallFrame once, one step per wallTime, while grounded and touching a wall;
		// jumping, leaving the wall or reaching the end clears onWallState, and updateFrame's
		// sprite stands again.
		if(onWallState&&!onJump)
		{
			if(onWallL||onWallR)
			{
				
				onWallCount+=t;
				if(onWallCount>=wallTime)
				{
					onWallCount=0;
					onWallFrame++;
					if(onWallFrame>=wallFrame.Length)
					{
						onWallState=false;
						return;
					}
				}
				setSprite(wallFrame[onWallFrame],5,onWallFrame);
				return;
			}
		}
		onWallState=false;
	}//在墙状态类的前摇结束

	public void startOnWall()
	{
		onWallState=true;
		onWallCount=0;
		onWallFrame=0;
	}


	//落地状态类
	public void updateOnGround(float t)
	{
		// Unlike updateOnWall, this keeps onGroundState while airborne, so a sequence armed at
		// takeoff plays on landing.
		if(onGroundState&&!onJump)
		{
			
			onGroundCount+=t;
			if(onGroundCount>=groundTime)
			{
				onGroundCount=0;
				onGroundFrame++;
				if(onGroundFrame>=groundFrame.Length)
				{
					onGroundState=false;
					return;
				}
			}
			setSprite(groundFrame[onGroundFrame],4,onGroundFrame);
		}
	}//落地状态类的前摇结束

	public void startOnGround()
	{
		onGroundState=true;
		onGroundCount=0;
		onGroundFrame=0;
	}
//落地动画结束
		


public void setSprite(Sprite s,int st,int fr)
{
	// curState and curFrame are what updateMirror sends out, so the mirrors follow whichever
	// sequence drew last in this frame, including 4 and 5.
	spriteRender.sprite=s;
	curFrame=fr;
	curState=st;

}

	/*
	更改运动状态
	*/
	public void updateMove(float t)
	{
		//速度更改
			/*
			水平移动相关
			*/
		if(moveState!=0)//产生移动指令
		{
			
			// A negative speed means below the target in the pressed direction. With moveMaxSpeed
			// 5 and baseSpeed.x 0: moving right at vx 3 gives -2 and a force is added; vx 6 gives
			// 1 and vx is set to 5; moving left at vx -3 gives -2.
			float speed=moveState*(rb.velocity.x-baseSpeed.x-moveState*moveMaxSpeed);
			// Control is skipped while pressing toward a touched wall whose first overlap is on
			// layer 18; because of short-circuiting, coRes1[0] or coRes2[0] is read only when that
			// side found a collider.
			if((!onWallR||coRes2[0].gameObject.layer!=18||moveState!=1)&&(!onWallL||coRes1[0].gameObject.layer!=18||moveState!=-1)){

			if(speed<0)//未达到速度目标
			{
				Vector2 xf=new Vector2(rb.mass*moveAcc*(moveState),0);
				rb.AddForce(xf*t*1000,ForceMode2D.Force);
			}
			else
			{
				Vector2 nowv=rb.velocity;
				nowv.x=baseSpeed.x+moveState*moveMaxSpeed;
				rb.velocity=nowv;

			}
			}
	


		}
		else if(moveState==0)//没有产生移动指令
		{
			// Braking works relative to baseSpeed: full moveDeAcc beyond ±1, 30% of it between
			// ±0.3 and ±1, and inside ±0.3 vx is set to 0, not to baseSpeed.x.
			float speed=rb.velocity.x-baseSpeed.x;
			if(speed>1f)
			{
				Vector2 xf=new Vector2(rb.mass*moveDeAcc*(-1),0);
				rb.AddForce(xf*t*1000,ForceMode2D.Force);
			}
			else if(speed>0.3f)
			{
				Vector2 xf=new Vector2(rb.mass*moveDeAcc*(-1)*0.3f,0);
				rb.AddForce(xf*t*1000,ForceMode2D.Force);		
			}
			else if (speed>-0.3f)
			{
				Vector2 nowv=rb.velocity;
				nowv.x=0;
				rb.velocity=nowv;

			}
			else if(speed>-1f)
			{
				Vector2 xf=new Vector2(rb.mass*moveDeAcc*0.3f,0);
				rb.AddForce(xf*t*1000,ForceMode2D.Force);		

			}
			else
			{
				Vector2 xf=new Vector2(rb.mass*moveDeAcc,0);
				rb.AddForce(xf*t*1000,ForceMode2D.Force);		

			}

		}
			/*
			垂直移动相关
			*/
		if(jumpInterCount<=0)
		{
			// While jumpInterCount counts down, coN is forced to 0 and the character counts as
			// airborne.
			coN=groundChecker.OverlapCollider(cf,coRes);
		}
		else
		{
			jumpInterCount-=t;
			coN=0;
		}

		if(coN>0)//如果发生覆盖
		{
			onJump=false;
			// Only the first result is checked: standing on layer 20 calls life.Dead().
			if(coRes[0].gameObject.layer==20)
			{
				life.Dead();//死亡
			}
		}
		else
		{
			onJump=true;
		}

		if(!onJump)
		{
			jumpCount=0;	
		}

		//进行墙面检测
		onWallL=wallCheckerL.OverlapCollider(cf1,coRes1)>=1;
		onWallR=wallCheckerR.OverlapCollider(cf2,coRes2)>=1;



		// w is a key-down edge, so holding the key jumps once; vertical velocity is replaced
		// rather than added to.
		if(w&&jumpCount<=jumpTimes)//有跳跃输入 且跳跃次数没有达到限制
		{

			if(jumpCount==0)
			{
				soundM.playSound("j1");

			}
			else
			{
				soundM.playSound("j2");
			}

			
			Vector2 y0=rb.velocity;
			y0.y=jumpSpeed[jumpCount+1];
			rb.velocity=y0;
			jumpCount+=1;//跳跃次数增加
			jumpInterCount=jumpInter;//跳跃间隔计时重置

		}

	}//运动状态更新结束

	//输入管理器
	public void playerInput()
	{
		//初始化输入状态，否则输入状态是持续的直接赋值寄了
		a=false;
		s=false;
		d=false;
		w=false;
		lSkillDown=false;
		rSkillDown=false;
		lSkillUp=false;
		rSkillUp=false;
		
		KeyCode k=KeyCode.F;
		KeyCode k2=KeyCode.RightShift;
		// Held skills are released by raising their Up flags, so updateSkill ends them this frame;
		// a and d stay false, so moveState becomes 0.
		if(unControl)//无法操作时关闭技能
		{
			if(lSkill==true)
			{
				lSkill=false;
				lSkillUp=true;
			}
			if(rSkill==true)
			{
				rSkill=false;
				rSkillUp=true;
			}
		}
		else
		{
			// A is paired with the left arrow and D with the right arrow, and A sets moveState -1.
			if(Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.LeftArrow)){a=true;}
			if(Input.GetKey(KeyCode.D)||Input.GetKey(KeyCode.RightArrow)){d=true;}

			if(Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.DownArrow)){s=true;}

			if(Input.GetKeyDown(KeyCode.W)||Input.GetKeyDown(KeyCode.UpArrow)){w=true;}

			if(Input.GetKey(k)==true)
			{
				lSkill=true;
			}
			else
			{
				lSkill=false;
			}
			if(Input.GetKey(k2)==true)
			{
				rSkill=true;
			}
			else
			{
				rSkill=false;
			}

			if(Input.GetKeyDown(k)==true)
			{
				lSkillDown=true;
			}
			if(Input.GetKeyDown(k2)==true)
			{
				rSkillDown=true;
			}
			if(Input.GetKeyUp(k)==true)
			{
				lSkillUp=true;
			}
			if(Input.GetKeyUp(k2)==true)
			{
				rSkillUp=true;
			} 
		}
			//同向按键锁死
		if((a&&d)||(!a&&!d)){moveState=0;}
		if(a&&!d){moveState=-1;}
		if(!a&&d){moveState=1;}

	}


/*
显示镜像角色相关落实
*/
	public void updateMirror()
	{
		// Each mirror gets a state and frame index plus this position; the second renderer copies
		// the sprite directly.
		for(int i=0;i<miroPlayerList.Length;i++)
		{
			miroPlayerList[i].setSprite(curState,curFrame,spriteRender.flipX);
			miroPlayerList[i].setPosition(transform.position);
		}
		otherSprite.sprite=spriteRender.sprite;
		otherSprite.flipX=spriteRender.flipX;
	}

	/*
	技能执行
	*/
	public void updateSkill(float t)
	{
		// A press while the other skill key is held calls deSkill; otherwise it calls onSkill with
		// true for right and false for left. On release, the still-held key's skill is started
		// again, or else deSkill is called.
		if(rSkillDown)
		{
			if(lSkill)//当同时按下时
			{
				MaskMana.deSkill();
			}
			else
			{
				MaskMana.onSkill(true);
			}
		}
		else if(lSkillDown)
		{
			if(rSkill)
			{
				MaskMana.deSkill();
			}
			else
			{
				MaskMana.onSkill(false);
			}
		}
		if(rSkillUp)
		{
			if(lSkill)
			{
				MaskMana.onSkill(false);
			}
			else
			{
				MaskMana.deSkill();
			}
		}
		else if(lSkillUp)
		{
			if(rSkill)
			{
				MaskMana.onSkill(true);
			}
			else
			{
				MaskMana.deSkill();
			}
		}
	}

void Start()
{
	initState();//状态初始化
	mp = new MaterialPropertyBlock();
	mp.SetFloat("_dis", 0);
	otherSprite.SetPropertyBlock(mp);
	isShow = true;
	onAnime = false;
	showCount = 1f;
}

    /// <summary>
    /// Fades this sprite in and the second one out; it touches miroPlayerList[0], so the list must
    /// not be empty.
    /// </summary>
    public void show() // 让技能显示
    {
        if (!isShow)
        {
            isShow = true;
            onAnime = true;
            // 改代码中的可以显示位置
			miroPlayerList[0].ignoreFlag1 = false; //是否忽视第一动画序列

        }
    }

    public void unshow() // 让技能不显示
    {
        if (isShow)
        {
            isShow = false;
            onAnime = true;
			miroPlayerList[0].ignoreFlag1 = true;

        }
    }

    public void updateAnime(float t)
    {
        if (onAnime)
        {
            if (isShow)
            {
                // Moves by 10 per second (50 × 0.2), so a full fade takes 0.1 s.
                showCount += t * 50f *showSpeed;
                if (showCount >= 1)
                {
                    showCount = 1;
                    onAnime = false;
                }
            }
            else
            {
                showCount -= (t * 50f * unshowSpeed);
                if (showCount <= 0)
                {
                    showCount = 0;
                    onAnime = false;
                }
            }
			// One block is refilled for each renderer just before its SetPropertyBlock call; the
			// second renderer gets 1-showCount, so the two cross-fade.
			mp.SetTexture("_MainTex", spriteRender.sprite.texture);
			mp.SetFloat("_dis", showCount);
			spriteRender.SetPropertyBlock(mp);
			mp.SetTexture("_MainTex", otherSprite.sprite.texture);
			mp.SetFloat("_dis", 1f-showCount);
			otherSprite.SetPropertyBlock(mp);
		}
    }
	void Update()
	{
		dt=Time.deltaTime;//更新时间资源
		/*
		底层基础资源管理
		*/
		//更新角色输入行为
		playerInput();
		//根据运动行为更新键盘输入
		//获取当前动作状态
		//根据动作状态搜寻地面
		//根据地面情况执行合理的操作

		//基础程序设计就是线性的，所以不需要很多实现顺序，线性执行的操作优先级基本上都比后续层级优先级高。
		updateMove(dt);//调用更改状态函数,将输入转化为运动速度
		// The animation reads flags that updateMove has just set, the one-shot wall and landing
		// sprites run after updateFrame so they overwrite it, and updateMirror comes after all of
		// them.
		updateAnimeState();//根据运动速度更新动作状态
		updateFrame(dt);//根据动作序列对应的帧切换点更改帧图
		updateOnWall(dt);//如果处于墙壁状态则，增加特殊帧
		updateOnGround(dt);//如果处于落地状态则，增加特殊帧
		updateMirror();//更新镜面帧图变动
		updateAnime(dt);//更新透明镜像的变化
		updateSkill(dt);//更新面具技能的变动
	}

   
}
