/*
 * Static helpers around Unity animation: attaching a single end-of-clip callback to an Animation
 * or Animator clip, switching Animator states on layer 0, and querying the current state. The
 * event helpers clear the clip's events, make sure the object has an AnimEvent component, store
 * the callback in its animEnd field and add one AnimationEvent naming functionName. Unity then
 * calls that method on the object's scripts when playback reaches the event time. Each object
 * holds one callback, so a later call replaces the earlier one.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 动画播放控制类
    /// </summary>
    public class TAnim
    {
        /// <summary>
        /// 给Animation组件的动画剪辑添加结束事件
        /// </summary>
        /// <param name="ani">Animation动画剪辑</param>
        /// <param name="action">动画结束执行的方法</param>
        /// <param name="time">结束事件的动画播放时间</param>
        /// <param name="functionName">结束事件调用的方法名 默认为AnimEnd</param>
        public static void SetAnimEndEvent(Animation ani, System.Action action, float time, string functionName = "AnimEnd")
        {
            //清楚剪辑上的事件
            ani.clip.events = new AnimationEvent[0];
            //关联脚本
            AnimEvent animEvent;
            // The assignment inside the condition relies on UnityEngine.Object's bool conversion:
            // true when the component exists, in which case the empty branch keeps it; otherwise
            // one is added.
            if (animEvent = ani.gameObject.GetComponent<AnimEvent>())
            {

            }
            else
            {
                animEvent = ani.gameObject.AddComponent<AnimEvent>();
            }
            animEvent.animEnd = action;
            //新建事件
            AnimationEvent _event = new AnimationEvent();
            // time is in seconds from the clip start here, unlike the AnimationClip overload which
            // takes a 0 to 1 fraction.
            _event.time = time;
            _event.functionName = functionName;
            // In both overloads the event lives on the clip asset, so clearing and adding affects
            // every object playing this clip, not just this one.
            ani.clip.AddEvent(_event);
        }

        /// <summary>
        /// 给Animator组件的动画剪辑添加结束事件
        /// </summary>
        /// <param name="clip">AnimationClip剪辑  如果给Animator动态创建事件 用此函数！</param>
        /// <param name="go">Animator组件挂载的游戏物体</param>
        /// <param name="action">动画结束执行的方法</param>
        /// <param name="time">结束事件的位置 0到1之间</param>
        /// <param name="functionName">结束事件调用的方法名 默认为AnimEnd</param>
        public static void SetAnimEndEvent(AnimationClip clip, GameObject go, System.Action action, float time, string functionName = "AnimEnd")
        {
            //清楚剪辑上的事件
            clip.events = new AnimationEvent[0];
            //关联脚本
            AnimEvent animEvent;
            if (animEvent = go.GetComponent<AnimEvent>())
            {

            }
            else
            {
                animEvent = go.AddComponent<AnimEvent>();
            }
            animEvent.animEnd = action;
            //新建事件
            AnimationEvent _event = new AnimationEvent();
            // Converts the fraction to seconds: time 0.5 on a 2-second clip puts the event at 1
            // second, and time 1 puts it at the clip's end.
            _event.time = time * clip.length;
            _event.functionName = functionName;
            clip.AddEvent(_event);
        }

        /// <summary>
        /// Animator拿到AnimationClip添加动画事件
        /// </summary>
        /// <param name="animator">Animator组件</param>
        /// <param name="animationName">待添加的剪辑名</param>
        /// <param name="action">动画结束执行的方法</param>
        /// <param name="time">结束事件在剪辑的哪一个时间点 是0到1之间的值</param>
        /// <param name="functionName">结束事件调用的方法名 默认为AnimEnd</param>
        public static void SetAtorEndEvent(Animator animator, string animationName, System.Action action, float time, string functionName = "AnimEnd")
        {
            var controller = animator.runtimeAnimatorController;
            // Only the first clip in the controller whose name matches gets the event; if none
            // matches, nothing is changed.
            for (int i = 0; i < controller.animationClips.Length; i++)
            {
                if (controller.animationClips[i].name == animationName)
                {
                    SetAnimEndEvent(controller.animationClips[i], animator.gameObject, action,
                        time, functionName);
                    break;
                }
            }
        }
        /// <summary>
        /// 切换动画状态
        /// </summary>
        /// <param name="animator">要切换动画状态的动画控制组件</param>
        /// <param name="stateName">要切换到的动画状态名</param>
        /// <param name="canRepeat">正在播放的动画状态是否允许被重复播放</param>
        public static bool SwitchActionAnim(Animator animator, string stateName, bool canRepeat = false)
        {
            // Only layer 0 is checked, and IsName compares against the state name, not the clip
            // name.
            AnimatorStateInfo _info = animator.GetCurrentAnimatorStateInfo(0);
            AnimatorClipInfo[] _clipInfos = animator.GetCurrentAnimatorClipInfo(0);
            // With canRepeat false, asking for the state already playing returns false and leaves
            // playback untouched; otherwise Play restarts the state from normalized time 0, even
            // if it was mid-way.
            if (!canRepeat && _info.IsName(stateName))
            {
                return false;
            }
            animator.Play(stateName, 0, 0);
            return true;
        }

        /// <summary>
        /// 切换动画到到指定状态 并让指定动画播放完毕后执行某个方法
        /// </summary>
        /// <param name="animator">动画组件</param>
        /// <param name="canRepeat">是否允许 切换到已经播放状态下的状态</param>
        /// <param name="stateName">切换到的动画状态名</param>
        /// <param name="animationName">需要添加的动画剪辑名 （如果为空 就不添加任何事件）</param>
        /// <param name="action">需要添加的动画事件 在动画播放结束是执行</param>
        /// <param name="time">添加的事件 是在 0到1 的哪个时间点执行  如1为在剪辑 最后时间点执行事件</param>
        /// <param name="functionName">结束事件调用的方法名</param>
        public static bool SwitchActionAnim(Animator animator, bool canRepeat, string stateName, string animationName, System.Action action, float time = 1, string functionName = "AnimEnd")
        {
            var controller = animator.runtimeAnimatorController;
            AnimatorStateInfo _info = animator.GetCurrentAnimatorStateInfo(0);
            // The end event is attached before the repeat check, so the clip's events are replaced
            // even when this call then returns false.
            for (int i = 0; i < controller.animationClips.Length; i++)
            {
                if (controller.animationClips[i].name == animationName)
                {
                    SetAnimEndEvent(controller.animationClips[i], animator.gameObject, action,
                       time, functionName);
                    break;
                }
            }
            if (!canRepeat && _info.IsName(stateName))
            {
                return false;
            }
            animator.Play(stateName, 0, 0);
            return true;
        }

        /// <summary>
        /// 判断动画是否播放到某个状态
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="statename">状态名</param>
        public static bool IsState(Animator animator, string statename)
        {
            var controller = animator.runtimeAnimatorController;
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(statename))
                return true;
            return false;
        }

        public static bool IsStateEnd(Animator animator, string statename)
        {
            var controller = animator.runtimeAnimatorController;
            AnimatorStateInfo _info = animator.GetCurrentAnimatorStateInfo(0);
            if (!_info.IsName(statename))
            {
                return false;
            }
            // normalizedTime counts completed loops in its integer part, so once a state has
            // played through once this stays true; e.g. 1.3 on a looping state still counts as
            // ended.
            if (_info.normalizedTime >= 1)
                return true;
            return false;
        }

        /// <summary>
        /// 设置触发器
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="parameter"></param>
        public static void SetTrigger(Animator animator, string parameter)
        {
            AnimatorStateInfo _info = animator.GetCurrentAnimatorStateInfo(0);
            // Unlike SwitchActionAnim, this only sets the parameter; the state change happens when
            // the controller's transitions act on it.
            animator.SetTrigger(parameter);
        }

        /// <summary>
        /// 设置布尔参数
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        public static void SetBool(Animator animator, string parameter, bool value)
        {
            AnimatorStateInfo _info = animator.GetCurrentAnimatorStateInfo(0);
            animator.SetBool(parameter, value);
        }
    }
}
