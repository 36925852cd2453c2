/*
 * Runs a half-second opacity animation on a control from startValue to endValue and calls the
 * supplied handler when it completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Editor.Application.ExControl.AnimationBox
{
    public class OpacityAnimation
    {
        /// <summary>
        /// 透明度动画
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="startValue">起始透明度0～1</param>
        /// <param name="endValue">完成透明度0～1</param>
        public static void OpacityStory(Control control,int startValue,int endValue, EventHandler handler)
        {
            DoubleAnimation animation = new DoubleAnimation(startValue, endValue, new Duration(TimeSpan.FromSeconds(0.5d)));
            // With Stop, the animated value is dropped once the animation ends, so Opacity goes
            // back to its base value instead of holding endValue.
            animation.FillBehavior = FillBehavior.Stop;
            animation.Completed += handler;
            control.BeginAnimation(Control.OpacityProperty, animation);
        }
    }
}
