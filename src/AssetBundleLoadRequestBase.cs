/*
 * Abstract load request usable as a coroutine: MoveNext keeps yielding null until the subclass's
 * IsDone returns true.
 */
using UnityEngine;
using System.Collections;

public abstract class AssetBundleLoadRequestBase : IEnumerator
{
    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        return !IsDone();
    }

    public abstract bool LoadRequest();

    public void Reset()
    {}

    public abstract bool IsDone();

    public abstract T GetAsset<T>() where T : Object;
}
