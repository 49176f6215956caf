/*
 * Builds three helper transforms under the character body and keeps them in step with the root
 * bone every frame. AwakeEx creates the helpers, parents them to the body and stores the root
 * bone, then runs the first update. Update repeats that work once both the root bone and the scene
 * camera exist. PivotFixed and PivotBoneRotate follow the bone's horizontal position, and
 * PivotBoneRotate also copies its yaw and roll. PivotLookCamera sits lower and turns toward the
 * camera. OnDestroy removes all three.
 */
using UnityEngine;

using LoveDance.Client.Common;

public class PlayerPivot : MonoBehaviour{
	
	private Transform m_rootBoneTrans;//角色骨骼根节点
	private Transform m_PivotFixed;		//用于绑定角色、部分道具的位置
	private Transform m_PivotBoneRotate;  //用于绑定角色、部分道具的朝向（目前与角色相同，根节点的朝向）  
	//用于绑定摄像机的注视点
	public Transform m_PivotLookCamera;	
	
	public Transform PivotFixed{
		get{ return m_PivotFixed;}
	}
	
	public Transform PivotBoneRotate{
		get{ return m_PivotBoneRotate;}
	}
	public Transform PivotLookCamera{
		get{return m_PivotLookCamera;}
	}
	
	public bool m_bIsControl;
	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name='bodyTrans'>
	/// Body trans.
	/// </param>
	/// <param name='playerLayer'>
	/// Player layer.
	/// </param>
	/// <param name='rootBoneTrans'>
	/// Root bone trans.
	/// </param>
	public void AwakeEx(Transform bodyTrans,GameLayer playerLayer,Transform rootBoneTrans)
	{
		// Each helper is a new scene object, so OnDestroy must remove it.
		GameObject pivotFixedObj = new GameObject("PivotFixed");
		m_PivotFixed = pivotFixedObj.transform;
		
		GameObject pivotBoneRotateObj = new GameObject("PivotBoneRotate");
		m_PivotBoneRotate = pivotBoneRotateObj.transform;
		
		GameObject pivotLookCameraObj = new GameObject("PivotLookCamera");
		m_PivotLookCamera = pivotLookCameraObj.transform;	

		m_PivotFixed.parent = bodyTrans;
		m_PivotFixed.localPosition = Vector3.zero;
		m_PivotFixed.localScale = Vector3.one;
		CommonFunc.SetLayer(m_PivotFixed.gameObject,playerLayer,true,GameLayer.Player);

		m_PivotBoneRotate.parent = bodyTrans;
		m_PivotBoneRotate.localPosition = Vector3.zero;
		m_PivotBoneRotate.localScale = Vector3.one;
		//将对齐旋转轴的旋转设置与根节点骨骼的旋转同步
		m_PivotBoneRotate.rotation = rootBoneTrans.rotation;
		this.m_rootBoneTrans = rootBoneTrans;
		CommonFunc.SetLayer(m_PivotBoneRotate.gameObject,playerLayer,true,GameLayer.Player);
		
		m_PivotLookCamera.parent = bodyTrans;
		m_PivotLookCamera.localPosition = Vector3.zero;
		m_PivotLookCamera.localScale = Vector3.one;
		
		m_bIsControl = false;
		
		// Runs once now so the pivots are placed before the first Update.
		this._UpdatePosition();
	}
	
	void Update()
	{
		this._UpdatePosition();
	}
	

	void OnDestroy()
	{
		// Null when AwakeEx never ran, so no helpers exist to destroy.
		if(m_PivotFixed != null)
		{
			UnityEngine.Object.Destroy(m_PivotFixed.gameObject);
			UnityEngine.Object.Destroy(m_PivotBoneRotate.gameObject);
			UnityEngine.Object.Destroy(m_PivotLookCamera.gameObject);
		}
	}
	
	/// <summary>
	/// 每一帧都需要更新的信息否则会产生抖动
	/// </summary>
	void _UpdatePosition()
	{		
		if(this.m_rootBoneTrans != null 
			&& CommonValue.CurrentSceneCamera != null)
		{
			// Y轴不跟动，否则角色动作会有问题
			Vector3 fixedPos = m_PivotFixed.localPosition;
			// Zeroing the local height keeps the pivot on the body's base height, since only x and
			// z follow the bone.
			fixedPos.y = 0;
			m_PivotFixed.localPosition = fixedPos;
							
			//获取根节点的位置
			Vector3 cachePos = m_PivotFixed.position;
			cachePos.x = m_rootBoneTrans.position.x;
			cachePos.z = m_rootBoneTrans.position.z;
			m_PivotFixed.position = cachePos;
			//控制摄像机的定位于位置
			m_PivotBoneRotate.position = cachePos;
			//获取根节点的朝向值
			Vector3 localAngle = m_PivotBoneRotate.localEulerAngles;
			localAngle.y = m_rootBoneTrans.localEulerAngles.y;
			// Local x is left as it was; only yaw and roll come from the bone.
			localAngle.z  =m_rootBoneTrans.localEulerAngles.z;
			m_PivotBoneRotate.localRotation = Quaternion.Euler(localAngle);
			
			//由于相机的位移的变化，需要让y轴保持不变
			Vector3 cameraLookAt = CommonValue.CurrentSceneCamera.transform.position;
			// The camera's height is replaced with the pivot height before it is used as the look
			// target.
			cameraLookAt.y = cachePos.y;
			
			//由于摄像机受到了根节点变化影响，造成了重新渲染也震动
			//将其坐标系只和根节点的y轴有关
			Vector3 lookPivotPos = cachePos;
			// The look point sits below the bone by 0.8 times the object's x scale; for example, a
			// bone at y 1.0 and scale 1 gives 0.2.
			lookPivotPos.y = m_rootBoneTrans.position.y-0.8f*gameObject.transform.localScale.x;
			m_PivotLookCamera.position = lookPivotPos;
			// 公园交流场景由于使用正交相机，需要将注视目标的旋转角度设回来
			if( CommonValue.CurrentSceneCamera.orthographic )
			{
				// With an orthographic camera the look pivot keeps no rotation of its own relative
				// to the body.
				m_PivotLookCamera.localRotation = Quaternion.Euler(Vector3.zero);
			}
			else
			{
				m_PivotLookCamera.LookAt(cameraLookAt);
			}
		}
	}

}
