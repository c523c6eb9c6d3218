/*
 * A single-instance component that appends log entries to RK_Journal.log in
 * Application.persistentDataPath. While it is enabled, it hooks Unity's logMessageReceived, so
 * every Debug message is written with its time and type. LogFunction lets callers write entries
 * directly, but it skips plain Log entries. Each write opens, flushes and closes the file, so no
 * handle stays open between calls.
 */
using UnityEngine;
using System;
using System.IO;

namespace Com.RenlaNia.Rawsiko {
    public class RK_LogHandler : MonoBehaviour {
        public static RK_LogHandler Instance {
            get {
                return _instance;
            }
        }

        private void Awake() {
            // Any later instance destroys its whole GameObject, so the first instance is the one
            // that stays.
            if (_instance != null && _instance != this) {
                Destroy(this.gameObject);
                return;
            }

            _instance = this;
        }

        private static RK_LogHandler _instance;

        private StreamWriter _writer;
        string fileName;
        void OnEnable() {
            fileName = Path.Combine(Application.persistentDataPath, "RK_Journal.log");
            if (_EnableLogCallback)
                Application.logMessageReceived += LogCallback;
        }

        /// <summary>
        /// This flag is read only in OnEnable, so changing it afterwards does not remove a
        /// subscription that already exists.
        /// </summary>
        bool _EnableLogCallback = true;
        void LogCallback(string condition, string stackTrace, LogType type) {

            string log = string.Format("\n {0} {1} \n {2}\n", DateTime.Now, type, condition);
            _writer = File.AppendText(fileName);
            _writer.Write(log);
            _writer.Flush();
            _writer.Close();
        }


        public void LogFunction(string msg, LogType type)
        {

            string log = string.Format("\n[{0}] {1}\n {2}\n", DateTime.Now, type, msg);

            // Only warnings, errors, asserts and exceptions pass this check, while LogCallback
            // writes every type.
            if (type == LogType.Log)
                return;

            _writer = File.AppendText(fileName);
            _writer.Write(log);
            _writer.Flush();
            _writer.Close();
        }


        void OnDisable() {
            // This undoes the subscription from OnEnable, so a disabled instance stops writing to
            // the file.
            Application.logMessageReceived -= LogCallback;
        }
    }
}
