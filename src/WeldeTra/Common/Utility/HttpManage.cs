/*
 * Runs ELTEVIKFrame.HttpManager's GET and POST enumerators as coroutines on this component, so a
 * request stops if its GameObject is disabled or destroyed. The callback is handed to the
 * enumerator. Instance is null until Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Http 请求组件: 在协程中执行 DFHttpManage 的 GET/POST, 完成后回调 (是否成功, 内容)
/// </summary>
public class HttpManage : MonoBehaviour
{
    private static HttpManage _instance;
    public static HttpManage Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void Get(string url, Dictionary<string, string> parameters, System.Action<bool, string> callback)
    {
        StartCoroutine(ELTEVIKFrame.HttpManager.GetEnumerator(url, parameters, callback));
    }

    public void Post(string url, Dictionary<string, string> parameters, System.Action<bool, string> callback)
    {
        StartCoroutine(ELTEVIKFrame.HttpManager.PostEnumerator(url, parameters, callback));
    }
}
