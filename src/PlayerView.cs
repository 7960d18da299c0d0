/*
 * Drives a player character on screen, drawn either by a plain textured renderer or by a Spine
 * skeleton created at wake-up under characterLink. Callers set a target position and scale, and
 * Update eases the transform toward them every frame. Jumps and a looping hop move characterLink
 * inside that transform, and the shadow follows the character's height each frame. LoadResource
 * picks which of the two drawing paths is used, and the other methods branch on whether the Spine
 * object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerView : MonoBehaviour
{
	public Transform characterLink;
	public Renderer characterRenderer;
	public ShadowControl shadow;
    private Spine.Unity.SkeletonAnimation charAnimation;
    public int currentCount = 0;

	private Vector3 charBaseScale;
	private Vector3 charBasePos;

    private Vector3 curPlayerPos = Vector3.down * -1.4f;
    private Vector3 curPlayerScale = Vector3.one;
	private float jumpLoopHeight;

	void Awake()
	{
		// The Spine object copies this object's layer and the renderer's rotation and starts
		// inactive; the methods below treat an active Spine object as the sign that the Spine path
		// is in use.
		GameObject spineObj = new GameObject();
		spineObj.layer = gameObject.layer;
		spineObj.transform.SetParent(characterLink);
		spineObj.transform.localScale = Vector3.one;
		spineObj.transform.localPosition = Vector3.zero;
		spineObj.transform.rotation = characterRenderer.transform.rotation;
		spineObj.AddComponent<MeshFilter>();
		var renderer = spineObj.AddComponent<MeshRenderer>();
		renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		renderer.receiveShadows = false;
		charAnimation = spineObj.AddComponent<Spine.Unity.SkeletonAnimation>();
		spineObj.SetActive(false);

		motionSpeed = 30.0f;
		ObjectScale = Vector3.one;
		JumpLoopHeight = jumpLoopHeight;

		// Jump and JumpLoop reset characterLink to this base scale and position before starting a
		// new move.
		charBaseScale = characterLink.localScale;
		charBasePos = characterLink.localPosition;

        curPlayerPos = transform.localPosition;
        curPlayerScale = transform.localScale;
    }

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
        // Spine으로 변경한 캐릭터 등록 시
        if(charAnimation.gameObject.activeSelf && charAnimation.state != null)
        {
            // 각 애니메이션이 종료된 시점 인식을 위한 엔트리 확인
            Spine.TrackEntry track = charAnimation.state.GetCurrent(0);
			 
			// Only one-shot animations such as jump switch back to a looping idle once their time
			// passes the end; looping ones keep running.
			if(track.loop == false)
            {
                // 각 엔트리의 마지막 시간 값와 엔트리 시간 값 확인
                if (track.Time > track.EndTime)
                {
                    // 트랙이 종료되면 idle 트랙으로 변경하여 무한 재생함
                    charAnimation.state.SetAnimation(0, "idle", true);
                }
            }            
        }

		// The step factor is clamped to 1 so a long frame snaps to the target instead of
		// overshooting. At motionSpeed 30 and 60 frames per second, each frame covers half the
		// remaining distance.
		transform.localPosition = Vector3.Lerp(transform.localPosition, curPlayerPos, Mathf.Clamp01(Time.deltaTime * motionSpeed));
		transform.localScale = Vector3.Lerp(transform.localScale, curPlayerScale, Mathf.Clamp01(Time.deltaTime * motionSpeed));

		// The hop only advances while a positive loop height is set.
		if(jumpLoopHeight > 0)
		{
			animationTime += Time.deltaTime;
			UpdateAnimationPos();
		}

		UpdateShadowPosition();
	}

    // 캐릭터의 정보를 확인하여 바닥 깔개를 부드럽게 변경합니다.
    void UpdateShadowPosition()
    {
        // With Spine, the shadow follows the Y of the bone named bone; without Spine, or if that
        // bone is missing, it follows characterLink's local height.
        if (charAnimation.gameObject.activeSelf && charAnimation.Skeleton!=null)
        {
            // 미리 구축된 캐릭터 정보에서 루트 인덱스 값을 가져옴
            Spine.Bone charRoot = charAnimation.Skeleton.FindBone("bone");

            if (charRoot != null)
            {
                // 루트 인덱스의 Y값을 확인하여 바닥 깔개 변경 요청
                float posY = charRoot.Y;
                shadow.SetShadowPosition(posY);
                return;
            }
        }

        shadow.SetShadowPosition(characterLink.localPosition.y);
    }

    void UpdateAnimationPos()
    {
        // The absolute sine of 2π times the elapsed time traces an arc from 0 up to jumpLoopHeight
        // that repeats every half second; at 0.125 seconds the height is about 0.71 times
        // jumpLoopHeight.
        float v = Mathf.Abs(Mathf.Sin(animationTime * Mathf.PI / 0.5f)) * jumpLoopHeight;
        Vector3 pos = characterLink.localPosition;
        pos.y = v;
        characterLink.localPosition = pos;
    }

	float animationTime;
	public float JumpLoopHeight
	{
		get
		{
			return jumpLoopHeight;
		}
		set
		{
			// Changing the height restarts the hop from the ground, while setting the same value
			// leaves the current phase untouched.
			if(jumpLoopHeight != value)
			{
				jumpLoopHeight = value;
				animationTime = 0;
				UpdateAnimationPos();
			}
		}
	}

	public float motionSpeed { get; set; }

	public Vector3 Position
	{
		get { return curPlayerPos; }
		set { MoveTo(value); }
	}

	/// <summary>
	/// Sets the target and then moves there at once, so Update has nothing left to ease.
	/// </summary>
	public void MoveToInstant(Vector3 pos)
	{
		MoveTo(pos);
		transform.localPosition = curPlayerPos;
	}

	public Vector3 ObjectScale { get; set;}

    public void MoveTo(Vector3 pos)
    {
        MoveTo(pos, ObjectScale);
    }

	public void MoveTo(Vector3 pos, Vector3 scale)
	{
        curPlayerPos = pos;
		curPlayerScale = scale;
	}

	/// <summary>
	/// Stopping iTween and restoring the base pose first stops an interrupted punch from leaving
	/// the character offset. The Spine jump is one-shot, so Update returns it to idle.
	/// </summary>
	public void Jump()
	{
		iTween.Stop(characterLink.gameObject);
		characterLink.localScale = charBaseScale;
		characterLink.localPosition = charBasePos;
        

        if(charAnimation.gameObject.activeSelf == true)
        {
            charAnimation.state.SetAnimation(0, "jump", false);
        }
        else
        {
            iTween.PunchScale(characterLink.gameObject, Vector3.up * 0.5f, 1);
            iTween.PunchPosition(characterLink.gameObject, Vector3.up * 0.5f, 1);
        }
    }

	/// <summary>
	/// Only the Spine path gets a looping jump, played at the given speed; without Spine the pose
	/// is reset and nothing more happens.
	/// </summary>
	public void JumpLoop(float speed = 1)
	{
		iTween.Stop(characterLink.gameObject);
		characterLink.localScale = charBaseScale;
		characterLink.localPosition = charBasePos;

        if(charAnimation.gameObject.activeSelf)
        {
            Spine.TrackEntry entry = charAnimation.state.SetAnimation(0, "jump", true);
            entry.TimeScale = speed;
        }
	}


	public void LoadResource(int resId)
	{
        UnityEngine.Texture texture = GameResources.Instance.GetTextureByCharacterIndex (resId);
        shadow.SetShadowTexture(texture);
        // The same texture feeds the shadow on both paths, and on the plain path it also becomes
        // the renderer's texture.
        bool bIsSpine = GameResources.Instance.LoadCharacter(charAnimation, resId);
        
        // 캐릭터가 spine애니메이션을 가지고 있는지 확인 하여 적합 메시지를 진행한다.
        // spine이 없을 시 텍스쳐 로드, 있을 경우 spine애니메이션을 로드함
        if(bIsSpine == false)
        {
            characterRenderer.material.mainTexture = texture;
            characterRenderer.enabled = true;            
        }
        else
        {
            characterRenderer.enabled = false;
            charAnimation.state.SetAnimation(0, "idle", true);
        }
	}

	public UnityEngine.Texture GetCharacterTexture()
	{
        return characterRenderer.material.mainTexture;
	}

    /// <summary>
    /// Tints the Spine skeleton when one is loaded; otherwise it swaps the shader and colour on the
    /// plain renderer's material.
    /// </summary>
    public void SetColor(Color color, Shader shader)
    {
        if (charAnimation != null && charAnimation.Skeleton != null)
        {
            charAnimation.Skeleton.SetColor(color);
        }
        else
        {
            if (characterRenderer != null)
            {
                characterRenderer.material.shader = shader;
                characterRenderer.material.color = color;
            }
        }
    }
}
