/*
 * On every frame, lays out the buttons that are not null and are active in a row, spaced by
 * m_Width. Only the Right direction sets a position; any other direction puts each button at the
 * origin.
 */
using UnityEngine;

public class UI_ButtonArray : MonoBehaviour {

	public enum EDirection
	{
		Up,
		Down,
		Left,
		Right,
	}

	[SerializeField]
	GameObject[] m_ButtonGOs = null;
	[SerializeField]
	int m_Width = 0;

	[SerializeField]
	EDirection m_Direction = EDirection.Right;

	void Update()
	{
		Array ();
	}

	void Array()
	{
		if (m_ButtonGOs == null)
		{
			return;
		}
		int i = 0;
		for(int m = 0; m < m_ButtonGOs.Length; ++m)
		{
			if(m_ButtonGOs[m] == null)
			{
				continue;
			}

			if (!m_ButtonGOs[m].activeSelf)
			{
				continue;
			}

			Vector3 pos = Vector3.zero;
			switch(m_Direction)
			{
			case EDirection.Right:
				// The k-th placed button is centered at m_Width * (k + 0.5); width 100 gives 50,
				// 150, 250.
				pos = new Vector3(m_Width * 0.5f + m_Width * i, 0, 0);
				break;
			}
			m_ButtonGOs[m].transform.localPosition = pos;

			++ i;
		}

	}
}
