/*
 * Sets the NGUI root's manual height from the rounded screen aspect ratio (1024, 960 or 1136;
 * unchanged below 56). It then publishes the aspect and the panel's width and height as static
 * values, which Title reads in its Start.
 */
using UnityEngine;

public class SetUIRoot : MonoBehaviour {

    private UIRoot thisUIRoot;
    public static float Aspect;
    public static float UIPanelWidth { get; private set; }
    public static float UIPanelHeight { get; private set; }

    void Awake() {

        Aspect = (float)Screen.width / Screen.height; //アスペクト比を調べる処理
        Aspect = Mathf.Round(Aspect * 100);

        thisUIRoot = GetComponent<UIRoot>();

        //指定したアスペクト比によってマニュアル高さを決める
        if (Aspect >= 75)
        {
            thisUIRoot.manualHeight = 1024;
        }
        else if (Aspect >= 66)
        {
            thisUIRoot.manualHeight = 960;
        }
        else if (Aspect >= 56)
        {
            thisUIRoot.manualHeight = 1136;
        }

        UIPanel panel = this.GetComponent<UIPanel>();
        UIPanelWidth = panel.width;
        UIPanelHeight = panel.height;

    }

    void Start () {
	
	}
	
	void Update () {
	
	}
}
