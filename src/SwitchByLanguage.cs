/*
 * At start, shows the objects for the current language and hides the other language's objects:
 * traditional-Chinese objects are active only under TranditionalChinese, simplified ones only
 * under SimplifiedChinese.
 */
using UnityEngine;

public class SwitchByLanguage : MonoBehaviour {
    public GameObject[]     m_tranditionalChinese;      // 繁體中文狀態物件
    public GameObject[]     m_simplifiedChinese;        // 簡體中文狀態物件

	// Use this for initialization
	void Start () {

        // Any other language value matches neither branch and leaves every object as it was; null
        // array entries are skipped in both branches.
        if( SWDApplication.instance.language == LanguageType.TranditionalChinese ){
            for (int i = 0; i < m_tranditionalChinese.Length; i++) {
                if (m_tranditionalChinese[i] == null) {
                    continue;
                }
                m_tranditionalChinese[i].SetActive(true);
            }

            for (int i = 0; i < m_simplifiedChinese.Length; i++) {
                if (m_simplifiedChinese[i] == null) {
                    continue;
                }
                m_simplifiedChinese[i].SetActive(false);
            }

        }
        else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese) {
            for (int i = 0; i < m_tranditionalChinese.Length; i++) {
                if (m_tranditionalChinese[i] == null) {
                    continue;
                }
                m_tranditionalChinese[i].SetActive(false);
            }

            for (int i = 0; i < m_simplifiedChinese.Length; i++) {
                if (m_simplifiedChinese[i] == null) {
                    continue;
                }
                m_simplifiedChinese[i].SetActive(true);
            }
        }
	}
}
