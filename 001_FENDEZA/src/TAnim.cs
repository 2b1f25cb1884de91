/*
 * Static helpers for Unity's legacy Animation and Animator components, all working on layer 0 of
 * an Animator. The end-event helpers clear a clip's events and attach or reuse an AnimEvent
 * component on the object. They store the callback in its animEnd field and add one AnimationEvent
 * that calls the method named by functionName at the given time. The SwitchActionAnim overloads
 * restart a state from its beginning unless it is already current and canRepeat is false; one
 * overload also registers the end event first.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    public class TAnim
    {
        /// <summary>
        /// 设置动画播放结束事件
        /// @time:触发时间
        /// </summary>
        public static void SetAnimEndEvent(Animation ani, Action action, float time, string functionName = "AnimEnd")
        {
            // Existing events on the clip are removed first, so only the most recent event set
            // through these helpers remains on that clip.
            ani.clip.events = new AnimationEvent[0];
            AnimEvent animEvent;
            if (null != (animEvent = ani.gameObject.GetComponent<AnimEvent>()))
            { }
            else
                animEvent = ani.gameObject.AddComponent<AnimEvent>();
            // Overwrites any earlier callback on this object's AnimEvent.
            animEvent.animEnd = action;
            AnimationEvent animationEvent = new AnimationEvent();
            // Here time is taken in seconds from the start of the clip, unlike the clip overload,
            // which scales a 0-1 fraction.
            animationEvent.time = time;
            animationEvent.functionName = functionName;
            ani.clip.AddEvent(animationEvent);
        }
        /// <summary>
        /// 设置动画播放结束事件
        /// @time:动画时间长度*%比=触发time,0-1
        /// </summary>
        public static void SetAnimEndEvent(AnimationClip clip, GameObject go, Action action, float time, string functionName = "AnimEnd")
        {
            clip.events = new AnimationEvent[0];
            AnimEvent animEvent;
            if (null != (animEvent = go.GetComponent<AnimEvent>()))
            { }
            else
                animEvent = go.AddComponent<AnimEvent>();
            animEvent.animEnd = action;
            AnimationEvent animationEvent = new AnimationEvent();
            // A fraction of the clip: with time 0.5 and a 2-second clip the event fires at 1
            // second, and time 1 puts it at the very end.
            animationEvent.time = time * clip.length;
            animationEvent.functionName = functionName;
            clip.AddEvent(animationEvent);
        }
        /// <summary>
        /// 设置动画控制器播放结束事件
        /// @time:动画时间长度*%比=触发time,0-1
        /// @animationName:播放的动画名称
        /// </summary>

        public static void SetAtorEndEvent(Animator animator, string animationName, Action action, float time, string functionName = "AnimEnd")
        {
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            // Only the first clip in the controller with exactly this name gets the event. If no
            // clip matches, nothing is registered.
            foreach (AnimationClip itemclip in ac.animationClips)
            {
                if (itemclip.name == animationName)
                {
                    SetAnimEndEvent(itemclip, animator.gameObject, action, time, functionName);
                    break;
                }
            }
        }
        /// <summary>
        /// 播放动画
        /// @stateName:动画过渡名称
        /// @canRepeat:能否打断重复
        /// </summary>

        public static bool SwitchActionAnim(Animator animator, string stateName, bool canRepeat = false)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态
            AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo(0);
            //判断当前动作是否跟要切换的动作一样，如果一样则不执行动作，避免重复播放
            if (!canRepeat && stateInfo.IsName(stateName))
                return false;
            // Playing on layer 0 at normalized time 0 restarts the state from its beginning, which
            // lets canRepeat true replay a state that is already running.
            animator.Play(stateName, 0, 0);//执行动作播放

            return true;

        }
        /// <summary>
        /// 播放动画
        /// @stateName:动画过渡名称
        /// @canRepeat:能否打断重复
        /// @animationName:动画名称
        /// @time:动画时间长度*%比=触发time
        /// </summary>

        public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName, string animationName, Action action, float time = 1, string functionName = "AnimEnd")
        {
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态

            // The end event is registered before the repeat check, so it is set even when the
            // method returns false without playing.
            foreach (AnimationClip itemclip in ac.animationClips)
            {
                if (itemclip.name == animationName)
                {
                    SetAnimEndEvent(itemclip, animator.gameObject, action, time, functionName);
                    break;
                }
            }
            //判断当前动作是否跟要切换的动作一样，如果一样则不执行动作，避免重复播放
            if (!canRepeat && stateInfo.IsName(stateName))
                return false;
            animator.Play(stateName, 0, 0);//执行动作播放

            return true;

        }
        /// <summary>
        /// 判断是否为该状态
        /// @stateName:动画过渡名称
        /// </summary>
        public static bool IsState(Animator animator, string statename)
        {
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态
            return stateInfo.IsName(statename);
        }

        /// <summary>
        /// 判断该状态是否结束
        /// @stateName:自定义动画名称
        /// </summary>
        public static bool IsStateEnd(Animator animator, string statename)
        {
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态
            //如果当前动作状态不是该状态则返回false
            if (!stateInfo.IsName(statename))
                return false;
            // normalizedTime counts full plays of the state, so 1.0 or more means it has reached
            // its end at least once. For a looping state it keeps growing past 1.
            return stateInfo.normalizedTime >= 1.0f ? true : false;
        }

        /// <summary>
        /// 设置Trigger参数
        /// </summary>
        public static void SetTrigger(Animator animator, string parameter)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态
            animator.SetTrigger(parameter);
        }
        /// <summary>
        /// 设置Bool参数
        /// </summary>
        public static void SetBool(Animator animator, string parameter, bool value)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);//获取当前动作状态
            animator.SetBool(parameter, value);
        }
    }
}
