using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 动作
    /// </summary>
    public enum EBehavior
    {
        /// <summary>
        /// None is -1 so that Trip, the first real behavior, starts at 0.
        /// </summary>
        None = -1,
        /// <summary>
        /// 出门
        /// </summary>
        Trip,
        /// <summary>
        /// 浇水
        /// </summary>
        Watering,
        /// <summary>
        /// 洗澡
        /// </summary>
        Bathing,
        /// <summary>
        /// 扫地
        /// </summary>
        Sweep,
        /// <summary>
        /// 睡觉
        /// </summary>
        Sleep,
        /// <summary>
        /// 写字
        /// </summary>
        Write,
        /// <summary>
        /// 坐在椅子上
        /// </summary>
        Chair,
        /// <summary>
        /// 看图纸
        /// </summary>
        LookMap,
        /// <summary>
        /// 吃东西
        /// </summary>
        Eat,
        /// <summary>
        /// 灰尘
        /// </summary>
        Duster
    }


    /// <summary>
    /// 稀有度
    /// </summary>
    public enum ERank
    {
        /// <summary>
        /// Rarity values run from 1 to 3, so a zero value matches no rank.
        /// </summary>
        R = 1,
        SR = 2,
        SSR = 3,
    }

    /// <summary>
    /// 生物类型
    /// </summary>
    public enum ENpc
    {
        /// <summary>
        /// None is -1 so that Bird, the first real creature, starts at 0 and -1 can mean no
        /// creature.
        /// </summary>
        None = -1,
        /// <summary>
        /// 鸟
        /// </summary>
        Bird,
        /// <summary>
        /// 毛毛虫
        /// </summary>
        Caterpillar,
        /// <summary>
        /// 蜥蜴
        /// </summary>
        Lizard,
        /// <summary>
        /// 鼹鼠
        /// </summary>
        Mole,
        /// <summary>
        /// 蜘蛛
        /// </summary>
        Spider
    }

    //生物掉落类型
    public enum ENpcGift
    {
        //生物本身掉落
        NpcDrop=0,
        //生物送礼物到玩家家门口
        GiftDrop=1
    }
}
