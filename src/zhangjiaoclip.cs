/*
 * Animation event receivers. Each fly, stand or skill method finds the object tagged zhangjiao and
 * cross-fades its Animator to a named state over 0.2 seconds.
 */
using UnityEngine;

public class zhangjiaoclip : MonoBehaviour
{
    void SetTimeScale(float scale)
    {
        // Time.timeScale is global, so this changes every time-scaled update in the game; 0 pauses
        // them.
        Time.timeScale = scale;
    }

    /// <summary>
    /// Animation events call methods by name, so the method name, not the state it plays, must
    /// match the event.
    /// </summary>
    void zhangjiaofly01()//调用的函数，在动画播放的某一时刻执行
    {
        GameObject chonggou = GameObject.FindWithTag("zhangjiao");//找到tag值为zhangjiao的物体,必须先给这个物体的tag赋值为这个
        Animator screen_anim = chonggou.GetComponent<Animator>();//获得这个物体上的动画组件
        screen_anim.CrossFade("zhangjiaoLfly01", 0.2f);//播放这个动画
    }

    void zhangjiaoLfly02()//调用的函数，在动画播放的某一时刻执行
    {
        GameObject chonggou = GameObject.FindWithTag("zhangjiao");//找到tag值为zhangjiao的物体,必须先给这个物体的tag赋值为这个
        Animator screen_anim = chonggou.GetComponent<Animator>();//获得这个物体上的动画组件
        screen_anim.CrossFade("zhangjiaoLfly02", 0.2f);//播放这个动画
    }

    void zhangjiaostand()//调用的函数，在动画播放的某一时刻执行
    {
        GameObject chonggou = GameObject.FindWithTag("zhangjiao");//找到tag值为zhangjiao的物体,必须先给这个物体的tag赋值为这个
        Animator screen_anim = chonggou.GetComponent<Animator>();//获得这个物体上的动画组件
        screen_anim.CrossFade("zhangjiaoLstand", 0.2f);//播放这个动画
    }

    void zhangjiaoskill1()//调用的函数，在动画播放的某一时刻执行
    {
        GameObject chonggou = GameObject.FindWithTag("zhangjiao");//找到tag值为zhangjiao的物体,必须先给这个物体的tag赋值为这个
        Animator screen_anim = chonggou.GetComponent<Animator>();//获得这个物体上的动画组件
        screen_anim.CrossFade("zhangjiaoLskill1", 0.2f);//播放这个动画
    }

}
