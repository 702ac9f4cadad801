/*
 * Keeps one shared timer that measures elapsed play time with Unity's Time.time and formats it as
 * minutes and seconds. UpdateTime, called repeatedly, recomputes the current total only while
 * GameMgr reports the running state, and ShowTime and GetSlideTime read that total. To carry time
 * across a restart of the clock, call EndCurSlideTime and then ResetBeginTime, so the saved total
 * is added to the fresh interval.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class CalculateTime {

    /// <summary>
    /// 起始时间
    /// </summary>
    private float m_fBeginTime;

    /// <summary>
    /// 上一房间经过的时间
    /// </summary>
    private float m_fLastSlideTime = 0;

    /// <summary>
    /// 当前房间经过的时间
    /// </summary>
    private float m_fCurSlideTime = 0;

    /// <summary>
    /// 显示时间字符串
    /// </summary>
    private StringBuilder m_strBuilderSlideTime;

    /// <summary>
    /// 构造函数
    /// </summary>
    CalculateTime() {
        Init();
    }

    /// <summary>
    /// 单例实例变量
    /// </summary>
    public static CalculateTime m_oInstance = new CalculateTime();

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() {
        m_strBuilderSlideTime = new StringBuilder();

        m_strBuilderSlideTime.Append("Time:");

        m_fBeginTime = Time.time;
        m_fLastSlideTime = 0;
        m_fCurSlideTime = 0;

    }

    /// <summary>
    /// 获取单例实例
    /// </summary>
    /// <returns>返回单例实例</returns>
    public static CalculateTime GetInstance() {
        if (m_oInstance == null) {
            m_oInstance = new CalculateTime();
        }
        return m_oInstance;
    }

    /// <summary>
    /// 留着记录每个房间支撑总时长的，没有关系
    /// </summary>
    public void EndCurSlideTime() {
        // Saves the current total so that after ResetBeginTime the next interval adds onto it
        // instead of starting from zero.
        m_fLastSlideTime = m_fCurSlideTime;
    }

    /// <summary>
    /// 重置起始时间
    /// </summary>
    public void ResetBeginTime() {
        m_fBeginTime = Time.time;
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    public void UpdateTime() {
        //检测游戏状态是否为运行
        if(GameMgr.Instance.m_euGameState != EU_GAME_STATE.enum_game_state_running)
        {
            return;
        }
        // Time since the last reset plus the total saved by EndCurSlideTime; while the game is not
        // running the value stops changing.
        m_fCurSlideTime = Time.time - m_fBeginTime + m_fLastSlideTime;
    }

    /// <summary>
    /// 显示时间
    /// </summary>
    /// <returns>返回更新好的时间</returns>
    public string ShowTime() {
        // Clears the reused builder so each call starts from an empty string.
        m_strBuilderSlideTime.Remove(0, m_strBuilderSlideTime.Length);
        int nSeconds = (int)m_fCurSlideTime;
        // 600 seconds or more gives two-digit minutes without padding, e.g. 754 seconds gives
        // "12:34" and 65 seconds gives "01:05".
        if (nSeconds >= 600) {
            m_strBuilderSlideTime.Append((nSeconds / 60).ToString());
        } else {
            m_strBuilderSlideTime.Append("0" + nSeconds / 60);
        }
        m_strBuilderSlideTime.Append(":");
        if ((nSeconds % 60) >= 10) {
            m_strBuilderSlideTime.Append((nSeconds % 60).ToString());
        } else {
            m_strBuilderSlideTime.Append("0" + nSeconds % 60);
        }
        return m_strBuilderSlideTime.ToString();
    }

    public int GetSlideTime() {
        // The fraction of a second is dropped by truncation.
        return (int)m_fCurSlideTime;
    }
}
