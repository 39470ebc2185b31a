/*
 * Clears creature objects from this canvas and sends spider lines back to the top. Only direct
 * children are visited: names containing any of five creature names are destroyed, and spiderline1
 * to spiderline6 move to their column's x from Global.XSpiderPosArr, at a height of 1920.
 */
using UnityEngine;

public class CanvasContainer : MonoBehaviour {
    int spideIndex;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void destroyWormsOnScreen()
    {
        foreach (Transform child in transform)//获得所有子节点(亲测该方法只能获得一级子节点，二级子节点无法遍历)
        {
            // 如果是虫虫、蜘蛛、毛毛虫、天牛、蚱蜢就直接消失
            if(child.name.Contains("BeetleCommon")|| child.name.Contains("TreeSnake") || child.name.Contains("Spider") || child.name.Contains("BeetleHorn") || child.name.Contains("Grasshopper"))
            {
                // Unity defers the actual destroy until the end of the frame, so removing children
                // does not disturb this loop.
                GameObject.Destroy(child.gameObject);
            }
            // 根据蜘蛛下来的列数，将蜘蛛放在顶部指定列的正上方1920位置
            if (child.name.Equals("spiderline1"))
            {
                // Each spiderlineN uses index N-1 and height 5 * 384 = 1920, so spiderline3, for
                // example, goes to (XSpiderPosArr[2], 1920, 0).
                spideIndex = 0;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }

            if (child.name.Equals("spiderline2"))
            {
                spideIndex = 1;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }

            if (child.name.Equals("spiderline3"))
            {
                spideIndex = 2;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }

            if (child.name.Equals("spiderline4"))
            {
                spideIndex = 3;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }

            if (child.name.Equals("spiderline5"))
            {
                spideIndex = 4;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }

            if (child.name.Equals("spiderline6"))
            {
                spideIndex = 5;
                child.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 5 * 384, 0);
            }
        }
    }
}
