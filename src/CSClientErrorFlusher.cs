using UnityEngine;

/// <summary>
/// Каждый кадр отправляет очередь ошибок CSClientErrorReporter на сервер через Flush.
/// Создаётся в CSClientErrorReporter.AutoInit на GameObject с DontDestroyOnLoad.
/// </summary>
public class CSClientErrorFlusher : MonoBehaviour
{
    void Update()
    {
        // Runs every frame. While disconnected, Flush leaves records queued.
        CSClientErrorReporter.Flush();
    }
}
