// =====================================================================
// CSClientErrorReporter.cs - отправка клиентских ошибок и отчётов
// на сервер в дебаг-пакетах.
//
// При запуске [RuntimeInitializeOnLoadMethod] подписывается на
// Application.logMessageReceived и создаёт скрытый GameObject с
// CSClientErrorFlusher, который каждый кадр вызывает Flush().
// Повторы отсеиваются по FNV-хэшу, число записей за запуск ограничено.
// =====================================================================
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Перехватывает исключения процесса и явные отчёты об ошибках и отправляет их
/// на сервер в дебаг-пакетах.
/// </summary>
public class CSClientErrorReporter
{
    // ----- константы протокола -----
    const long DBGPKT_TYPE_CLIENT_EXCEPTION = 90001L;
    const int ERRTYPE_EXCEPTION = 1;
    const int ERRTYPE_REPORT = 2;
    const int ERRTYPE_GMTEST = 9; // GM-проверка /exception

    const int MAX_PER_PROCESS = 20;        // общий лимит на запуск
    /// <summary>
    /// Reports count toward both limits, so they can use at most 12 of the 20 slots. Exceptions can
    /// use all 20.
    /// </summary>
    const int MAX_REPORT_PER_PROCESS = 12; // лимит ERRTYPE_REPORT на запуск (в пределах MAX_PER_PROCESS)
    const int MAX_MSG_LEN = 3800; // лимит длины сообщения
    const char SEP = '\u0001'; // разделитель полей записи: "<hash>\u0001<errType>\u0001<body>"

    // ----- состояние -----
    static readonly HashSet<int> _sentHashes = new HashSet<int>();
    static int _sentCount = 0;   // всех уникальных записей за запуск
    static int _reportCount = 0; // только ERRTYPE_REPORT

    static readonly Queue<string> _pending = new Queue<string>(); // записи, ожидающие отправки
    static readonly object _lock = new object();
    static bool _hooked = false;
    static Application.LogCallback _logCallback;

    // Вызывается при загрузке. Подписывается на журнал и создаёт
    // GameObject с CSClientErrorFlusher.
    [RuntimeInitializeOnLoadMethod]
    static void AutoInit()
    {
        // The guard stops a second subscription and a second flusher object if AutoInit runs
        // again.
        if (_hooked)
            return;
        _hooked = true;
        Application.logMessageReceived += OnLogMessage;
        var go = new GameObject("ClientErrorReporter");
        go.AddComponent<CSClientErrorFlusher>();
        UnityEngine.Object.DontDestroyOnLoad(go);
    }

    // Вызывается для каждого сообщения журнала. В очередь попадают только исключения.
    static void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        // ReportAndLog and the send-failure log use Debug.LogError, which arrives here as
        // LogType.Error, so they never enqueue a second copy through this callback.
        if (type != LogType.Exception) // только исключения
            return;
        try
        {
            // The key includes the stack trace, so one message thrown from different call sites is
            // recorded separately.
            Enqueue(ERRTYPE_EXCEPTION, (condition != null ? condition : string.Empty) + "\n" +
                          (stackTrace != null ? stackTrace : string.Empty));
        }
        catch
        {
            /* never */
        }
    }

    /// <summary>
    /// Пишет ошибку через Debug.LogError и ставит её в очередь отправки.
    /// Повторы отсеиваются по ключу dedupKey.
    /// </summary>
    public static void ReportAndLog(string msg) { ReportAndLog(msg, msg); }
    public static void ReportAndLog(string dedupKey, string msg)
    {
        Debug.LogError(msg);
        Report(dedupKey, msg);
    }

    /// <summary>Отправить ошибку на сервер. Повторы отсеиваются по msg.</summary>
    public static void Report(string msg) { Report(msg, msg); }

    /// <summary>Отправить ошибку на сервер; повторы отсеиваются по <c>dedupKey</c>.</summary>
    public static void Report(string dedupKey, string msg)
    {
        try
        {
            Enqueue(ERRTYPE_REPORT, dedupKey, msg);
        }
        catch
        {
            /* never */
        }
    }

    /// <summary>Постановка в очередь с ключом, равным body.</summary>
    static void Enqueue(int errType, string body) { Enqueue(errType, body, body); }

    // Постановка в очередь с ключом повтора dedupKey.
    // Повтор отбрасывается и не учитывается в лимитах _sentCount/_reportCount.
    static void Enqueue(int errType, string dedupKey, string body)
    {
        if (body == null)
            return;
        // The hash is 32-bit, so two different keys that collide are dropped as repeats. A null
        // dedupKey falls back to body.
        int hash = Fnv1a(dedupKey != null ? dedupKey : body);
        lock (_lock)
        {
            // Limits are checked before the hash. A key rejected by a limit is not added to
            // _sentHashes, and a repeat consumes no slot.
            if (_sentCount >= MAX_PER_PROCESS)
                return; // общий лимит
            if (errType == ERRTYPE_REPORT && _reportCount >= MAX_REPORT_PER_PROCESS)
                return; // лимит отчётов
            if (_sentHashes.Contains(hash))
                return; // повтор
            _sentHashes.Add(hash);
            _sentCount++;
            if (errType == ERRTYPE_REPORT)
                _reportCount++;
            // The body may itself contain SEP. Flush splits off only the first two fields and
            // takes the rest by Substring, so the body survives intact.
            _pending.Enqueue(hash + "\u0001" + errType + "\u0001" + body);
        }
    }

    /// <summary>
    /// GM-проверка <c>/exception</c>: ставит в очередь запись, которая при
    /// отправке заполняется до максимальной длины сообщения. Не проходит
    /// проверку повторов и лимитов.
    /// </summary>
    public static void SendTestException()
    {
        lock (_lock)
        {
            // Every call queues another record, with no limit and no repeat check.
            _pending.Enqueue("0" + "\u0001" + ERRTYPE_GMTEST + "\u0001" + FILL_MARK);
        }
    }

    // ----- сетевая отправка -----
    // Отправляет записи из очереди через CSGameConnector. Вызывается
    // каждый кадр из CSClientErrorFlusher.Update.
    public static void Flush()
    {
        // Запись снимается с очереди только после попытки отправки;
        // без соединения она остаётся в очереди.
        while (true)
        {
            string item = null;
            // The lock is not held while sending, so records added meanwhile simply queue behind
            // the current one.
            lock (_lock)
            {
                if (_pending.Count == 0)
                    break;
                item = _pending.Peek();
            }
            try
            {
                if (CSGameConnector.Instance == null || !CSGameConnector.Instance.IsConnected())
                    break; // нет соединения — запись остаётся в очереди
                var parts = item.Split(new[] { SEP });
                int hash = 0;
                int errType = ERRTYPE_EXCEPTION;
                string body = item;
                // Records without two separators are sent whole as ERRTYPE_EXCEPTION with hash 0.
                if (parts.Length >= 3)
                {
                    int.TryParse(parts[0], out hash);
                    int.TryParse(parts[1], out errType);
                    body = item.Substring(parts[0].Length + parts[1].Length + 2);
                }
                // префикс версия/платформа/устройство/тип, приведённый к ASCII
                string prefix = ToAscii(GetVersion() + "|" + GetPlatform() + "|" + GetDevice() + "|" +
                                        errType + "|");
                if (body == FILL_MARK)
                {
                    // The filler is sized so the prefix plus filler is exactly MAX_MSG_LEN. The
                    // hash is recomputed because the test record carries 0.
                    body = MakeFiller(MAX_MSG_LEN - prefix.Length);
                    hash = Fnv1a(body);
                }
                // ToAscii replaces characters one for one, so the length is unchanged and the cut
                // below removes only the tail of the body.
                string msg = prefix + ToAscii(body);
                // обрезка до лимита длины сообщения
                if (msg.Length > MAX_MSG_LEN)
                    msg = msg.Substring(0, MAX_MSG_LEN);
                CSGameConnector.Instance.SendDebugPacket(DBGPKT_TYPE_CLIENT_EXCEPTION, hash, msg);
            }
            catch (Exception e)
            {
                Debug.LogError("[ERRLOG] send failed\n" + e);
            }
            // The head is removed even when sending threw, so a failing record is dropped instead
            // of blocking the queue forever. Only Flush dequeues, so this is still the peeked
            // item.
            lock (_lock)
            {
                if (_pending.Count > 0)
                    _pending.Dequeue();
            }
        }
    }

    // ----- payload -----

    // Части префикса Version|Platform|Device|errType| каждого пакета:
    //   Version  = ExeVer.SubExeVer из GlobalConfig.Instance ("?" без конфигурации)
    //   Platform = Application.platform + "/64" или "/32" по IntPtr.Size
    //   Device   = SystemInfo.deviceModel + operatingSystem, не длиннее 128 символов
    static string GetVersion()
    {
        if (GlobalConfig.Instance == null)
            return "?";
        return GlobalConfig.Instance.ExeVer + "." + GlobalConfig.Instance.SubExeVer;
    }
    static string GetPlatform()
    {
        // разрядность процесса: 8 байт указателя — 64 бита, иначе 32
        string bits = (IntPtr.Size == 8) ? "64" : "32";
        return Application.platform + "/" + bits;
    }
    static string GetDevice()
    {
        string device = SystemInfo.deviceModel + " " + SystemInfo.operatingSystem;
        return device.Length > 128 ? device.Substring(0, 128) : device;
    }

    // Метка записи, которая при отправке заменяется заполнением (MakeFiller).
    const string FILL_MARK = "FILL_TO_MAX";

    // Заполнение длиной len, оканчивающееся маркером <<<END>>>.
    static string MakeFiller(int len)
    {
        const string END = "<<<END>>>"; // маркер конца заполнения
        // Lengths of 9 or less get only part of END, and zero or negative gets an empty string,
        // when the prefix fills the limit.
        if (len <= END.Length)
            return len > 0 ? END.Substring(0, len) : string.Empty;
        var sb = new System.Text.StringBuilder(len);
        sb.Append("GM TEST /exception - max size payload. ");
        // The header is 39 characters, so the first chunk is "[0039]" plus 36 symbols, 42 in all.
        // The loop overshoots, and the next line trims.
        while (sb.Length < len - END.Length)
        {
            sb.Append('[').Append(sb.Length.ToString("D4")).Append("]")
              .Append("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ");
        }
        sb.Length = len - END.Length; // обрезка, чтобы END оказался в конце
        sb.Append(END);
        return sb.ToString();
    }

    // FNV-1a по кодам символов строки (по одному символу UTF-16 за шаг).
    static int Fnv1a(string s)
    {
        // These are the standard 32-bit FNV-1a offset basis and prime. Unchecked lets the multiply
        // wrap modulo 2^32.
        unchecked
        {
            uint h = 2166136261u;
            for (int i = 0; i < s.Length; i++)
            {
                h ^= s[i];
                h *= 16777619u;
            }
            // The cast keeps the bits, so negative values are normal. The sign is written into the
            // record, and int.TryParse reads it back.
            return (int)h;
        }
    }

    // Приведение к печатному ASCII: символы вне 0x20..0x7E, кроме '\n',
    // заменяются на '?', чтобы сохранить переносы строк в stack trace.
    static string ToAscii(string s)
    {
        var a = s.ToCharArray();
        for (int i = 0; i < a.Length; i++)
        {
            // Tabs, '\r', SEP and all non-Latin text such as Cyrillic become '?'.
            if (a[i] < 0x20 || a[i] > 0x7e)
            {
                if (a[i] != '\n')
                    a[i] = '?';
            }
        }
        return new string(a);
    }
}
