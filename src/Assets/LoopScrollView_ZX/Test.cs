/*
 * Drives a LoopScrollView_ZX on the same GameObject at start: initialises it, calls UpdateListItem
 * with 100, and registers OnClickTest, which logs a GameObject's name and an index.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    LoopScrollView_ZX m_scrollView;
    void Start()
    {
        // Needs a LoopScrollView_ZX on this GameObject, or the calls below throw a null reference.
        m_scrollView = GetComponent<LoopScrollView_ZX>();
        m_scrollView.Init( true );
        m_scrollView.UpdateListItem(100);
        m_scrollView.SetDelegate( null, OnClickTest );
    }

    private void OnClickTest(GameObject go, int i)
    {
        Debug.Log(go.name + "," + i);
    }

}
