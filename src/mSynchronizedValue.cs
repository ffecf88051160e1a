/*
 * Holds a value and decides when to send it. setValue stores the value and, when this side may
 * send, calls onRefresh if it has moved by at least threshold since the last send or if interval
 * seconds have passed; updateValue only stores.
 */
using System;
using UnityEngine;

public class mSynchronizedValue<T> {

    private T value;
    private T sentValue;
    private float sentTime;
    private mNetworkBehaviour owner;
    private Action onRefresh;
    private float threshold;
    private float interval;
    private bool ignoreAuthority;

    public mSynchronizedValue(T value, mNetworkBehaviour owner, Action onRefresh, float threshold, float interval, bool ignoreAuthority) {
        this.value = value;
        sentValue = value;
        sentTime = Time.realtimeSinceStartup;
        this.owner = owner;
        this.onRefresh = onRefresh;
        this.threshold = threshold;
        this.interval = interval;
        this.ignoreAuthority = ignoreAuthority;
    }

    public T getValue() {
        return value;
    }

    public void setValue(T value) {
        this.value = value;
        if (!ignoreAuthority && !owner.hasAuthority()) return;
        // T must convert to double, so only numeric types work. With a threshold of 0.5, a move
        // from 2 to 2.3 waits for the interval, while a move from 2 to 2.6 triggers at once.
        double moved = Math.Abs(Convert.ToDouble(value) - Convert.ToDouble(sentValue));
        if (moved >= threshold || Time.realtimeSinceStartup - sentTime >= interval) {
            sentValue = value;
            sentTime = Time.realtimeSinceStartup;
            onRefresh();
        }
    }

    public void updateValue(T value) {
        this.value = value;
    }
}
