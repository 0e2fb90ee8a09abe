/*
 * Emits random sparks around the object while it is active. Update counts a timer down, and each
 * time it reaches zero it draws a new random interval and clones one random spark prefab. Play and
 * Stop only toggle the object, which also starts and halts Update.
 */
using UnityEngine;

public class ScrollRun_Firecracker : MonoBehaviour
{
	/// <summary>
	/// 產生火花的最小時間區間
	/// </summary>
	[SerializeField]
	private float			m_DeriveTimeFloor	= 0.1f;

	/// <summary>
	/// 產生火花的最大時間區間
	/// </summary>
	[SerializeField]
	private float			m_DeriveTimeCell	= 0.3f;

	/// <summary>
	/// 火花的產生範圍
	/// </summary>
	[SerializeField]
	private Vector2			m_DeriveRange		= new Vector2(35, 10);

	/// <summary>
	/// 產生用的火花物件
	/// </summary>
	[SerializeField]
	private GameObject[]	m_SparkPrefabs;

	/// <summary>
	/// 產生時間
	/// </summary>
	private float			m_DeriveTimer;
	
	public void Play()
	{
		gameObject.SetActive(true);
	}

	public void Stop()
	{
		gameObject.SetActive(false);
	}
	
	private void Update()
	{
		this.m_DeriveTimer -= Time.deltaTime;
		
		if (this.m_DeriveTimer <= 0f)
		{
			// The next interval falls between m_DeriveTimeFloor and m_DeriveTimeCell seconds; the
			// timer starts at 0, so the first spark comes on the first active frame.
			this.m_DeriveTimer = Random.Range(this.m_DeriveTimeFloor, this.m_DeriveTimeCell);
			this.GetRandomSpark();
		}
	}

	/// <summary>
	/// 產生一個火花
	/// </summary>
	private GameObject GetRandomSpark()
	{
		// With no prefabs set, nothing is spawned but the timer keeps cycling.
		if (this.m_SparkPrefabs == null || this.m_SparkPrefabs.Length == 0)
			return null;

		//隨機決定一個index
		GameObject temp	= this.m_SparkPrefabs[Random.Range(0, this.m_SparkPrefabs.Length)];
		
		if (temp == null)
			return null;

		//Instantiate
		GameObject spark = Instantiate(temp) as GameObject;
		spark.transform.parent		= temp.transform.parent;
		// The position falls within ±m_DeriveRange, by default x in −35..35 and y in −10..10. The
		// z rotation is a whole number from 0 to 359, because Random.Range with ints excludes 360.
		spark.transform.localScale	= Vector3.one;

		//設置火花座標
		spark.transform.localPosition	= new Vector3(Random.Range(-this.m_DeriveRange.x, this.m_DeriveRange.x), Random.Range(-this.m_DeriveRange.y, this.m_DeriveRange.y), 0f);
		
		//設置旋轉角度
		spark.transform.localRotation	= Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
		
		//啟用
		spark.SetActive(true);
		return spark;
	}
}
