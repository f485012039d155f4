/*
 * Fits an orthographic camera to a designed reference resolution, so the whole reference area
 * stays visible on screens of any aspect ratio. Handle runs on Awake, OnEnable and Start, and also
 * in the editor. Awake has to fetch the camera before Handle runs.
 */
using UnityEngine;

[RequireComponent(typeof(Camera)), ExecuteInEditMode()]
public class OrtoScaler : MonoBehaviour {
	
	private Camera m_CameraReference;
	
	[SerializeField,Tooltip("The resolution reference where the game designed")]
	private Vector2 m_ReferenceResolution = new Vector2(960.0f,640.0f);
	
	[SerializeField]
	private float m_ReferencePixelsPerUnit = 100.0f;

	public Vector2
		referenceResolution
	{
		get{ return m_ReferenceResolution; }
		set{ m_ReferenceResolution = value; }
	}
	public float
		referencePixelsPerUnit
	{
		get{ return m_ReferencePixelsPerUnit; }
		set{ m_ReferencePixelsPerUnit = value; }
	}

	
	void Awake()
	{
		m_CameraReference = GetComponent<Camera>();
		Handle();
	}	
	
	void Start()
	{				
		Handle();
	}
	
	void OnEnable()
	{				
		Handle();
	}

	void Handle()
	{
		float ortosize = 
			(m_ReferenceResolution.y / m_ReferencePixelsPerUnit) * 0.5f;
		
		float refAspect = 
			m_ReferenceResolution.x / m_ReferenceResolution.y;
		
		// With 960x640 at 100 pixels per unit, ortosize is 3.2 and refAspect is 1.5. On a 4:3
		// camera (1.333) the size grows to 3.2 × 1.125 = 3.6 so the full width fits. Wider screens
		// keep 3.2.
		if( refAspect > m_CameraReference.aspect )
			m_CameraReference.orthographicSize = (
				refAspect
				/m_CameraReference.aspect ) * ortosize;
		else m_CameraReference.orthographicSize = 
				ortosize;		
	}
}
