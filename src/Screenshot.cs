using UnityEngine;

public class Screenshot : MonoBehaviour
{
    [SerializeField]
    private Camera m_SourceCamera;

	[SerializeField]
	private Vector3	m_ShotPosition ;

	[SerializeField]
	private Vector3	m_ShotScale ;

	Vector3 m_InitPosition = new Vector3( 0.6f, -0.93f, 1.0f );

	Vector3 m_InitScale = new Vector3( 1.1f, 1.1f, 1.0f );

    void Update()
    {
        if ( Input.GetKeyDown( KeyCode.I ) )
        {
			SWDApplication.instance.avatarSystem.SetAvatarPosition ( m_InitPosition );
			SWDApplication.instance.avatarSystem.SetAvatarScale ( m_InitScale );
        }

		if ( Input.GetKeyDown( KeyCode.O ) )
		{
			SWDApplication.instance.avatarSystem.SetAvatarPosition ( m_ShotPosition );
			SWDApplication.instance.avatarSystem.SetAvatarScale ( m_ShotScale );
		}

		if (Input.GetKeyDown (KeyCode.P)) 
		{
			Texture2D texture = GetStardomRenderTexture (m_SourceCamera);

			byte[] bytes = texture.EncodeToPNG();
		}
    }
		

	//呼叫擷取
	public Texture2D GetStardomRenderTexture( Camera cam )
	{
		// Returns null when there is no camera or the camera has no target texture, so callers
		// must check the result.
		if( cam == null )
			return null;

		if( cam.targetTexture == null )
			return null;

		int width = cam.targetTexture.width;

		int height = cam.targetTexture.height;
		
		Texture2D finalTex = new Texture2D( width, height, TextureFormat.ARGB32, false );
		
		// ReadPixels reads from the active RenderTexture, so the target is made active before
		// rendering and reading; resetting to null afterwards sends later reads back to the
		// screen.
		RenderTexture.active = cam.targetTexture;
		
		cam.Render();
		
		finalTex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );

		RenderTexture.active = null ;
		
		finalTex.Apply();
		
		return finalTex;
	}

    // 設置鏡頭
    public void SetCamera(Camera sourceCamera)
    {
        m_SourceCamera = sourceCamera;
    }
}
