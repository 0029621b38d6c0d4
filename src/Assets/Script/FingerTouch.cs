/*
 * Two static gesture checks, each meant to be called once per frame, that keep their state in
 * static fields between calls. TouchMoveDir records where a lone touch began and, on its Ended
 * frame, compares how far it travelled sideways. isFingerLongPress starts a timer when mouse
 * button 0 goes down and fires once after a second held still.
 */
using UnityEngine;

/// <summary>
/// 手指的滑动和长按
/// </summary>
public class FingerTouch
{
    private static Vector2 touchBegin;//开始触摸的位置
    private static Vector3 pressVector;//开始按下的位置
    private static float pressTime;//开始按下的时间
    private static bool isPressing = false;

    /// <summary>
    /// 单指滑动的方向，在手指抬起的那一帧给出
    /// </summary>
    /// <returns>1向右，-1向左（横向超过50像素），否则0</returns>
    public static int TouchMoveDir()
    {
        if (Input.touchCount != 1)
        {
            return 0;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            touchBegin = touch.position;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // Begin x 100: ending at 151 gives 1, 149 gives 0. touchBegin comes from an earlier
            // Began frame, so that frame must also have passed through this method.
            if (touch.position.x > touchBegin.x + 50)
            {
                return 1;
            }
            if (touch.position.x < touchBegin.x - 50)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 长按：按住一秒不动，每次按下只给一次
    /// </summary>
    public static bool isFingerLongPress()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isPressing = true;
            pressTime = Time.time;
            pressVector = Input.mousePosition;
        }
        // Release or any move, even of one pixel, cancels the press until the next button-down.
        if (!Input.GetMouseButton(0) || Input.mousePosition.x != pressVector.x || Input.mousePosition.y != pressVector.y)
        {
            isPressing = false;
        }
        if (isPressing && Time.time - pressTime >= 1)
        {
            // Clearing the flag here makes a press report true only once.
            isPressing = false;
            return true;
        }
        return false;
    }
}
