/*
 * A pressable sprite button with a numeric type that keeps a list of Pipe_Box objects and hands
 * one of them back when pressed. AddBox registers boxes and LessBox drops them. A press prefers a
 * box of the button's own type, otherwise falls back to the first live box, and removes that box
 * before calling its OnPressBox.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pipe_Btn : MonoBehaviour {
    private  UISprite        m_Sprite;

    private  int             e_Type;
    public   Vector3         m_ButtonPos;
    private  int             m_Index;
    private  List<Pipe_Box>  m_Boxs;

    public int type {
        get { return e_Type; }
    }

    public int Index {
        get { return m_Index; }
    }

    public int positionIndex { get;set; }

    public void Initial(int iType, string iSpriteName) {

        // The sprite is fetched once and reused, so Initial can be called again to retype or
        // reskin the button.
        if (m_Sprite == null) {
            m_Sprite = GetComponent<UISprite>();
        }

        e_Type = iType;
        m_Sprite.spriteName = iSpriteName;
    }

    public bool CheckType(int iType) {
        if (e_Type.Equals(iType)) {
            return true;
        }

        return false;
    }

    public void SetPos(Vector3 iPos) {

        m_ButtonPos = iPos;

        transform.localPosition = iPos;
    }

    public void SetIndex(int iIndex) {
        m_Index = iIndex;
    }

    public void SetEnable(bool iIsEnabel) {
        gameObject.SetActive(iIsEnabel);
    }

    private void OnPress(bool isPressed) {
        // Only the press-down event does any work; the release is ignored.
        if (isPressed == false) {
            return;
        }

        if (m_Boxs == null || m_Boxs.Count == 0) {
            return;
        }

        Pipe_Box _box = null;

        for (int i = 0; i < m_Boxs.Count; i++) {
            if (m_Boxs[i] == null) {
                continue;
            }

            if (m_Boxs[i].Type == type) {
                _box = m_Boxs[i];
                break;
            }
        }

        if (_box != null) {
            m_Boxs.Remove(_box);

            _box.OnPressBox(this);
        }
        else {
            // This branch runs only when no non-null box matches the type. For example, a type-3
            // button holding boxes of types 1 and 2, with the type-1 box first, hands over the
            // type-1 box. Nulls are purged first so that index 0 is a live box.
            m_Boxs.RemoveAll(b => b == null);

            if (m_Boxs.Count == 0) {
                return;
            }

            _box = m_Boxs[0];

            m_Boxs.Remove(_box);

            _box.OnPressBox(this);
        }
    }

    public void AddBox(Pipe_Box box) {
        if (m_Boxs == null) {
            m_Boxs = new List<Pipe_Box>();
        }

        // Duplicates are ignored, so a box sits in the list at most once.
        if (m_Boxs.Contains(box)) {
            return;
        }

        m_Boxs.Add(box);
    }

    public void LessBox(Pipe_Box box) {
        if (m_Boxs == null) {
            return;
        }

        if (m_Boxs.Contains(box)) {
            m_Boxs.Remove(box);
        }
    }
}
