using UnityEngine;
namespace FENDEZA
{
    //通知类型
    public enum ENoticeType    
    {
        /// <summary>
        /// 消息
        /// </summary>
        Message,
        /// <summary>
        /// 道具
        /// </summary>
        Item,
        /// <summary>
        /// 卡片
        /// </summary>
        Card
    }
}
