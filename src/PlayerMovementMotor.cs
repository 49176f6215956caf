/*
 * Drives a Rigidbody character. Update steers an active auto-move toward a target point and ends
 * it once the target is within a set distance. FixedUpdate turns the chosen direction into an
 * acceleration force and a yaw angular velocity. AutoMove, StopAutoMove and SetFollowTarget set
 * the state both loops read, and FixedUpdate gives auto-move priority, then snapping to a follow
 * target, then the inherited movementDirection.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class PlayerMovementMotor : MovementMotor {
	public bool m_AutoMove = false;
	private float m_Distance;
	
	public float m_WalkingSpeed = 1.5f;
	
	//速度越快 反应的响应时间就是最快
	public float m_WalkingSnappyness = 50;
	
	//旋转的速度平滑	
	public float m_TurningSmoothing = 0.25f;

	private bool m_bFollowTarget = false;
	private Transform m_TransTarget = null;
	
	private float m_fOrgMoveSpeed;  //原始移动速度
	
	//完整的delta向量
	private Vector3 m_DeltaVelocity = Vector3.zero;
	//自动移动的目标位置
	private Vector3 m_TargetPos = Vector3.zero;
	//自动移动的方向
	private Vector3 m_AutoMoveDir = Vector3.zero;
	
	public override bool IsMoving {
		// A squared threshold of 0.0001 means any velocity correction larger than 0.01 counts as
		// moving.
		get { return m_DeltaVelocity.sqrMagnitude > 0.0001f; }
	}
	
	void Awake(){
		// Turns off collisions between objects that are both on layer 0.
		Physics.IgnoreLayerCollision(0,0);	
		// Records the starting speed as the floor that ChangeMoveSpeed enforces.
		m_fOrgMoveSpeed = m_WalkingSpeed;
	}
	
    void Update(){
		if(m_AutoMove){
			Vector3 dir = m_TargetPos;
			//保证目标点和角色一个高度，计算距离时可以忽略高度
		    dir.y = gameObject.transform.position.y;
			m_AutoMoveDir = dir - gameObject.transform.position;
			//计算自动移动方向的长度
			float dist = m_AutoMoveDir.magnitude;
			//dist>m_Distance,表示未达成目标，继续自动移动
			//直接计算方向，而不使用Vector3.normalized方法，是因为需要知道长度
			if(dist > m_Distance){
				// Dividing by the already computed length gives a unit direction without measuring
				// the vector twice.
				m_AutoMoveDir = m_AutoMoveDir / dist;
			}else{//到达指定距离，结束自动移动
				m_AutoMove = false;
				//终止方向
				m_AutoMoveDir = Vector3.zero;
				//调用完成回调
				if(onFinished != null)
					onFinished();
			}
		}
	}

	
	void FixedUpdate () {
		//自动移动时使用自动移动方向
		Vector3 autoDir = Vector3.zero;
		if(m_AutoMove){
			autoDir = m_AutoMoveDir;
			movementDirection = m_AutoMoveDir;
		}
		else if(m_bFollowTarget == true)
		{
			// In follow mode autoDir stays zero, so the force below only brakes the rigidbody's
			// existing velocity.
			transform.position = m_TransTarget.position;
			transform.rotation = m_TransTarget.rotation;
		}else{
			autoDir = movementDirection;
		}
		
		// This is the gap between the wanted and the current velocity; for example, speed 1.5
		// toward +x with current velocity (0.5,0,0) gives (1,0,0).
		m_DeltaVelocity = autoDir * m_WalkingSpeed - rigidbody.velocity;
		if (rigidbody.useGravity)
			m_DeltaVelocity.y = 0;
		
		rigidbody.AddForce (m_DeltaVelocity * m_WalkingSnappyness, ForceMode.Acceleration);
		
		Vector3 faceDir = facingDirection;
		if(faceDir == Vector3.zero){//如果面向向量为零，使用当前运动向量作为朝向
			faceDir = autoDir;
		}
		//朝向为零，置为不移动
		if (faceDir == Vector3.zero)
			rigidbody.angularVelocity = Vector3.zero;
		else {
			// The signed angle scaled by m_TurningSmoothing becomes a yaw rate that shrinks as the
			// facing nears the target direction.
			float myAngle = AngleAroundAxis (transform.forward, faceDir, Vector3.up);
			rigidbody.angularVelocity = Vector3.up * myAngle * m_TurningSmoothing;
		}
	}
	
	
	/// <summary>
	/// Returns the signed angle from dirA to dirB around axis. For example, forward (0,0,1) to
	/// (1,0,0) around up gives cross (0,1,0), a positive dot, so the result is +90.
	/// </summary>
	float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) {
		// Project A and B onto the plane orthogonal target axis
		dirA = dirA - Vector3.Project (dirA, axis);
		dirB = dirB - Vector3.Project (dirB, axis);
		
		// Find (positive) angle between A and B
		float angle = Vector3.Angle (dirA, dirB);
		
		// Return angle multiplied with 1 or -1
		return angle * (Vector3.Dot (axis, Vector3.Cross (dirA, dirB)) < 0 ? -1 : 1);
	}

	//自动移动到目标位置附近的距离
	public override void AutoMove(Vector3 target,float dis,OnFinished finish){
			
		m_AutoMove = true;
		m_TargetPos = target;
		m_Distance = dis;
		// Replaces any earlier callback, which Update invokes once on arrival.
		onFinished = finish;
	}

	//终止自动移动
	public override void StopAutoMove(){
		m_AutoMove = false;
		m_TargetPos = Vector3.zero;
		m_Distance = 0;
		onFinished = null;
	}

	//进行跟随
	public override void  SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish){		
		// A null target switches follow mode off.
		if(target != null){
			m_bFollowTarget = true;
			m_TransTarget = target;
		}
		else{			
			m_bFollowTarget = false;
			m_TransTarget = null;
		}		
	}
	
	
		public override void ChangeMoveSpeed(float speed){
		 	m_WalkingSpeed = speed;
			// Speeds below the original are raised to it: with an original of 1.5, a request of
			// 1.0 gives 1.5 and a request of 3 gives 3.
			if(m_WalkingSpeed <= m_fOrgMoveSpeed){
				m_WalkingSpeed = m_fOrgMoveSpeed;
			}
   		}
}
