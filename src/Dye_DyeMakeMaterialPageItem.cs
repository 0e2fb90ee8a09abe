/*
 * A scroll-list entry for the material selection popup that shows a material's icon and held count
 * when its data is a DyeMackMaterialData; any other data leaves the visuals unchanged.
 */
using UnityEngine;

public class Dye_DyeMakeMaterialPageItem : IScrollViewElement
{
    [SerializeField]
    private UISprite m_Icon;

    [SerializeField]
    private UILabel m_Count;

    public override void SetData(IScrollVeiwData iObj)
    {
        base.SetData(iObj);

        DyeSystem.DyeMackMaterialData tmp = iObj as DyeSystem.DyeMackMaterialData;

        if (tmp != null)
        {
            m_Icon.atlas = ResourceManager.Instance.GetUI(tmp.AtlasName);
            m_Icon.spriteName = tmp.SprName;
            m_Count.text = tmp.HoldCount.ToString();
        }
    }
}
