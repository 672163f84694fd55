/*
 * Builds log entries from a fixed table of message ids, where each id is paired with a level and a
 * text template. Every entry is sealed with a security code computed from its level, id,
 * parameters and creation time. The first GetMessage call fills the static message table and the
 * level index under a lock. Every constructor then looks up the text and level, stamps or takes
 * the creation time, and computes the code. CreateLogFileDataModel turns an entry into the
 * storable LogFileDataModel, and the LogFileDataModel constructor rebuilds an entry, comparing a
 * fresh code with the stored one to set IsAlter.
 */
using JalvazaMvvm2.Util;
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.Collections.Generic;
using System.Text;

namespace FileUpdateCommon.Model.Log
{
    public class LogEntryModel
    {
        /// <summary>
        /// The numeric values are what gets stored: CreateLogFileDataModel casts an id to ushort
        /// and the LogFileDataModel constructor casts it back, so renumbering a member breaks
        /// entries already saved. Every member has an entry in CreateMessageDictionary.
        /// </summary>
        public enum LogId : ushort
        {
            /// <summary>
            /// FileUpdateManager.exeが開始しました。
            /// </summary>
            Message00000 = 0,

            Message00001 = 1,

            Message00010 = 10,

            Message00011 = 11,

            Message00012 = 12,

            Message00013 = 13,

            Message00014 = 14,

            Message00015 = 15,

            Message00016 = 16,

            /// <summary>
            /// FileUpdateManager.exeが異常終了しました。
            /// </summary>
            Message10000 = 10000,

            /// <summary>
            /// FileUpdateManager.exe内部情報
            /// </summary>
            Message10010 = 10010,

            /// <summary>
            /// 要求されたファイル[{0}]が見つかりません。アプリケーションの復旧を試行します。
            /// </summary>
            Message10100 = 10100,

            /// <summary>
            /// 要求されたファイル[{0}]が見つかりません。アプリケーションの復旧を試行しましたが復旧できませんでした。
            /// </summary>
            Message10101 = 10101,

            /// <summary>
            /// 要求されたフォルダ[{0}]が見つかりません。アプリケーションの復旧を試行します。
            /// </summary>
            Message10110 = 10110,

            Message10120 = 10120,

            /// <summary>
            ///  要求された定義データの取り込み処理で予期せぬ返却値が発生しました。アプリケーションの復旧を試行します。
            /// </summary>
            Message10121 = 10121,

            Message10122 = 10122,

            /// <summary>
            /// 要求されたファイル[{0}]のSHA1コードと、ローカルファイル[{1}]のSHA1コードが一致しませんが、ファイルコピーを続行いたします。
            /// </summary>
            Message10123 = 10123
        }

        /// <summary>
        /// ログレベルを取得する
        /// </summary>
        private readonly LogConstant.LogLevel level;

        /// <summary>
        /// メッセージを取得する
        /// </summary>
        private readonly string message;

        /// <summary>
        /// ログエントリ生成日時を取得する
        /// </summary>
        private readonly DateTime createDate;

        /// <summary>
        /// 非表示パラメータを取得する
        /// </summary>
        private readonly string[] nonDisplayParams;

        /// <summary>
        /// メッセージＩＤを取得する
        /// </summary>
        private readonly LogId id;

        /// <summary>
        /// Xmlセキュリティコード
        /// </summary>
        private readonly string securityCode;

        /// <summary>
        /// メッセージを定義したファイルをオブジェクトモデルを格納する変数
        /// </summary>
        private static Dictionary<LogId, LogMessageInfo> logMessageModels;

        /// <summary>
        /// メッセージ管理情報
        /// </summary>
        private static Dictionary<LogConstant.LogLevel, List<LogId>> logLevelDictionary;

        /// <summary>
        /// オブジェクトロック
        /// </summary>
        private static readonly object objectLockObject = new object();

        ///<summary>
        /// パラメータを取得する
        ///</summary>
        private readonly string[] displayParams;

        /// <summary>
        /// 改変されていないかを取得する
        /// </summary>
        private readonly bool? isAlter;

        /// <summary>
        /// 表示ログかどうかを取得する
        /// </summary>
        private readonly bool isVisible;

        /// <summary>
        /// Rebuilds an entry read back from storage. The stored Level is not read; the level and
        /// message come from the message table for the stored Id. IsVisible is left at its default
        /// of false.
        /// </summary>
        public LogEntryModel(LogFileDataModel log)
        {
            this.id = (LogId)log.Id;
            this.displayParams = log.DisplayParams;
            this.nonDisplayParams = log.NonDisplayParams;

            // This must run before CreateSecurityCode, because the code includes the level
            // assigned through this out parameter.
            this.message = GetMessage((LogId)log.Id, log.DisplayParams, out this.level);

            // The stored time is reused instead of the current time so that the recomputed code
            // can match the stored one; it must be assigned before CreateSecurityCode, which
            // hashes it.
            this.createDate = log.CreateDate;

            this.securityCode = CreateSecurityCode();

            // Compares the code just computed from the stored fields with the code saved with the
            // entry. Any change to the id, parameters or date makes the two differ, which sets
            // IsAlter to false.
            this.isAlter = SecurityCode.Equals(log.SecurityCode);
        }

        /// <summary>
        /// Performs the same rebuild as the LogFileDataModel constructor but from separate values,
        /// and it also keeps the given isVisible.
        /// </summary>
        internal LogEntryModel(LogId id, string[] @params, string[] nonDisplayPrams, string securityCode, DateTime createDate, bool isVisible = true)
        {
            this.id = id;
            this.displayParams = @params;
            this.nonDisplayParams = nonDisplayPrams;

            this.message = GetMessage(id, @params, out this.level);

            this.createDate = createDate;

            this.securityCode = CreateSecurityCode();

            this.isAlter = SecurityCode.Equals(securityCode);

            this.isVisible = isVisible;
        }

        /// <summary>
        /// Creates a new entry stamped with the current time. IsAlter stays null because there is
        /// no stored code to compare against. Both arrays must be non-null, because
        /// CreateSecurityCode enumerates them.
        /// </summary>
        public LogEntryModel(LogId Id, string[] @params, string[] nonDisplayPrams, bool isVisible = true)
        {
            this.id = Id;
            this.displayParams = @params;
            this.nonDisplayParams = nonDisplayPrams;

            this.message = GetMessage(Id, @params, out this.level);

            this.createDate = DateTime.Now;

            this.securityCode = CreateSecurityCode();

            this.isVisible = isVisible;
        }

        /// <summary>
        /// This variant takes the hidden parameters as bytes, which become a single hex string
        /// through ConvertToStringArray before the code is computed.
        /// </summary>
        public LogEntryModel(LogId Id, string[] @params, byte[] nonDisplayPrams, bool isVisible = true)
        {
            this.id = Id;
            this.displayParams = @params;
            this.nonDisplayParams = ConvertToStringArray(nonDisplayPrams);

            this.message = GetMessage(Id, @params, out this.level);

            this.createDate = DateTime.Now;

            this.securityCode = CreateSecurityCode();

            this.isVisible = isVisible;
        }

        /// <summary>
        /// Chains with an empty hidden-parameter array so that CreateSecurityCode has a non-null
        /// array to enumerate.
        /// </summary>
        public LogEntryModel(LogId Id, string[] @params, bool isVisible = true) : this(Id, @params, Array.Empty<string>(), isVisible)
        {
        }

        /// <summary>
        /// Both parameter lists are empty, so the template is passed on with no display values.
        /// </summary>
        public LogEntryModel(LogId Id, bool isVisible = true) : this(Id, Array.Empty<string>(), Array.Empty<string>(), isVisible)
        {
        }

        public LogConstant.LogLevel Level
        {
            get
            {
                return this.level;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return this.createDate;
            }
        }

        public string[] NonDisplayParams
        {
            get
            {
                return this.nonDisplayParams;
            }
        }

        public LogId Id
        {
            get
            {
                return this.id;
            }
        }

        public string[] DisplayParams
        {
            get
            {
                return this.displayParams;
            }
        }

        public string SecurityCode
        {
            get
            {
                return this.securityCode;
            }
        }

        /// <summary>
        /// This is null for entries created fresh. It is true or false only for entries rebuilt
        /// with a stored code, and true means the recomputed and stored codes matched.
        /// </summary>
        public bool? IsAlter
        {
            get
            {
                return this.isAlter;
            }
        }

        /// <summary>
        /// Maps each level to the ids defined at that level. It stays null until the first entry of
        /// any kind has been constructed, because GetMessage builds it together with the message
        /// table.
        /// </summary>
        public static Dictionary<LogConstant.LogLevel, List<LogId>> LogLevelDictionary
        {
            get
            {
                return logLevelDictionary;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
        }

        /// <summary>
        /// 指定されたメッセージＩＤよりメッセージと対応するメッセージレベルを取得する
        /// </summary>
        /// <param name="logId">メッセージＩＤ</param>
        /// <param name="level">メッセージレベル</param>
        /// <returns>メッセージ</returns>
        private static string GetMessage(LogId logId, string[] displayPrams, out LogConstant.LogLevel level)
        {
            // 初回の場合
            lock (objectLockObject)
            {
                // The table and level index are built once, on first use, while the lock is held,
                // so two threads creating their first entries cannot both fill the dictionaries.
                if (logMessageModels == null)
                {
                    logMessageModels = new Dictionary<LogId, LogMessageInfo>();

                    CreateMessageDictionary(logMessageModels);

                    logLevelDictionary = new Dictionary<LogConstant.LogLevel, List<LogId>>();

                    // Groups the ids by level; for example, Info ends up with five ids:
                    // Message00010, Message00014, Message00015, Message10120 and Message10122.
                    foreach (var key in logMessageModels.Keys)
                    {
                        var messageModel = logMessageModels[key];

                        if (!logLevelDictionary.ContainsKey(messageModel.GetLevel()))
                        {
                            logLevelDictionary.Add(messageModel.GetLevel(), new List<LogId>());
                        }

                        logLevelDictionary[messageModel.GetLevel()].Add(key);
                    }
                }
            }

            // This read happens outside the lock once the table exists. An id with no table entry,
            // such as a ushort from storage that matches no member, throws KeyNotFoundException.
            var logMessageModel = logMessageModels[logId];

            level = logMessageModel.GetLevel();

            // The template text and display parameters are passed to
            // XmlMessageUtil.GetMessageAsAid, and its result becomes Message.
            return XmlMessageUtil.GetMessageAsAid(logMessageModel.GetText(), displayPrams);
        }

        /// <summary>
        /// セキュリティコードを作成する
        /// </summary>
        /// <returns>セキュリティコード</returns>
        private string CreateSecurityCode()
        {
            // Concatenates the level name, id name, every display parameter, every hidden
            // parameter, the date text and a fixed suffix, then hashes the result with
            // CryptUtil.CalcMD5. For example, level TraceInfo, id Message00001, display ["a<b"]
            // and no hidden parameters give text that starts with TraceInfoMessage00001a#Lb,
            // followed by the date.
            var builder = new StringBuilder();

            // Appending an enum writes its member name, not its number, so renaming a LogLevel or
            // LogId member changes every code computed afterwards.
            builder.Append(this.level);
            builder.Append(this.Id);
            foreach (var param in this.DisplayParams)
            {
                // A null parameter is written as [NULL] so that the loop does not throw on a null
                // element.
                if (param == null)
                {
                    builder.Append("[NULL]");
                }
                else
                {
                    // Every < becomes #L before hashing. Stored and recomputed codes both pass
                    // through this method, so both sides apply the same replacement.
                    builder.Append(param.Replace("<", "#L"));
                }
            }
            foreach (var nonDisplayParam in this.NonDisplayParams)
            {
                if (nonDisplayParam == null)
                {
                    builder.Append("[NULL]");
                }
                else
                {
                    builder.Append(nonDisplayParam.Replace("<", "#L"));
                }
            }
            // The DateTime is written with the current culture's default format, so a stored code
            // only matches when it is rebuilt under a culture that renders the same date text.
            builder.Append(this.CreateDate);
            // This fixed suffix is appended to every input before hashing.
            builder.Append("MU-O-FILE");

            return CryptUtil.CalcMD5(builder.ToString());
        }

        /// <summary>
        /// 非表示パラメータ
        /// </summary>
        /// <param name="binary">バイナリ</param>
        /// <returns>文字列</returns>
        private string[] ConvertToStringArray(byte[] binary)
        {
            // Writes each byte in lowercase hex with no zero padding and returns the whole result
            // as one element, so bytes {0x0A, 0xFF} give ["aff"]. A null array throws on the
            // foreach.
            var builder = new StringBuilder();

            foreach (var item in binary)
            {
                builder.Append(Convert.ToString(item, 16));
            }

            return new string[] { builder.ToString() };
        }

        /// <summary>
        /// ファイル格納用オブジェクト化
        /// </summary>
        /// <returns>オブジェクト</returns>
        public LogFileDataModel CreateLogFileDataModel()
        {
            // Copies the entry's fields, including the code computed at construction, into the
            // file form that the LogFileDataModel constructor reads back. Message and IsVisible
            // are not carried over.
            var result = new LogFileDataModel
            {
                Id = (ushort)this.Id,
                Level = this.level,
                DisplayParams = this.DisplayParams,
                CreateDate = this.CreateDate,
                NonDisplayParams = this.NonDisplayParams,
                SecurityCode = this.SecurityCode
            };

            return result;
        }

        /// <summary>
        /// メッセージIDと対応メッセージとの辞書を作成する
        /// </summary>
        /// <param name="table">辞書を格納する辞書</param>
        private static void CreateMessageDictionary(Dictionary<LogId, LogMessageInfo> table)
        {
            // Each id is added exactly once: Add throws on a duplicate, and an id left out here
            // throws on lookup in GetMessage.
            table.Add(LogId.Message00000, new LogMessageInfo(LogConstant.LogLevel.TraceInfo, "FileUpdateManager.exeが開始しました。"));
            table.Add(LogId.Message00001, new LogMessageInfo(LogConstant.LogLevel.TraceInfo, "[{0}]パラメータ値等のチェックに成功しました。"));
            table.Add(LogId.Message00010, new LogMessageInfo(LogConstant.LogLevel.Info, "更新対象ファイルのスキャンを開始します。"));
            table.Add(LogId.Message00011, new LogMessageInfo(LogConstant.LogLevel.TraceInfo, "更新対象ファイルのスキャン処理が完了しました。結果：[{0}]"));
            table.Add(LogId.Message00012, new LogMessageInfo(LogConstant.LogLevel.Warn, "更新対象ファイルのスキャンは途中で割り込みを受けました。スキャン処理の対象外フォルダが存在するとき、意図的な処理の中断があったときに発生します。"));
            table.Add(LogId.Message00013, new LogMessageInfo(LogConstant.LogLevel.Warn, "スキャン対象のファイルがありませんでした。以下のいずれかの事柄を実施後、アプリケーションを再実行してください。 1.アプリケーションの復旧を試行します。 2.アプリケーションを管理者権限で実行する"));
            table.Add(LogId.Message00014, new LogMessageInfo(LogConstant.LogLevel.Info, "更新対象ファイルが存在しているか確認を行います。"));
            table.Add(LogId.Message00015, new LogMessageInfo(LogConstant.LogLevel.Info, "更新対象ファイルが存在することの確認が完了しました。"));
            table.Add(LogId.Message00016, new LogMessageInfo(LogConstant.LogLevel.Warn, "ユーザプロファイル直下に設定したログ出力フォルダ[{0}]は存在しません。フォルダ名はスキップします。スキップしたフォルダに設定されているログ情報は出力されません。"));
            table.Add(LogId.Message10000, new LogMessageInfo(LogConstant.LogLevel.Fatal, "FileUpdateManager.exeが異常終了しました。"));
            table.Add(LogId.Message10010, new LogMessageInfo(LogConstant.LogLevel.TraceInfo, "FileUpdateManager.exe内部情報"));
            table.Add(LogId.Message10100, new LogMessageInfo(LogConstant.LogLevel.Warn, "要求されたファイル[{0}]が見つかりません。アプリケーションの復旧を試行します。"));
            table.Add(LogId.Message10101, new LogMessageInfo(LogConstant.LogLevel.Warn, "要求されたファイル[{0}]が見つかりません。アプリケーションの復旧を試行しましたが復旧できませんでした。"));
            table.Add(LogId.Message10110, new LogMessageInfo(LogConstant.LogLevel.Warn, "要求されたフォルダ[{0}]が見つかりません。アプリケーションの復旧を試行します。"));
            table.Add(LogId.Message10120, new LogMessageInfo(LogConstant.LogLevel.Info, "該当ファイルが存在しません。ファイル[{0}]は既に削除されています。"));

            table.Add(LogId.Message10121, new LogMessageInfo(LogConstant.LogLevel.Warn, "要求された定義データの取り込み処理で予期せぬ返却値が発生しました。アプリケーションの復旧を試行します。"));

            table.Add(LogId.Message10122, new LogMessageInfo(LogConstant.LogLevel.Info, "ファイル[{0}]はコピーしません。該当ファイルのチェックサムが合っているためコピーの必要がありません。"));
            table.Add(LogId.Message10123, new LogMessageInfo(LogConstant.LogLevel.Warn, "要求されたファイル[{0}]のSHA1コードと、ローカルファイル[{1}]のSHA1コードが一致しませんが、ファイルコピーを続行いたします。"));
        }

        /// <summary>
        /// メッセージ定義
        /// </summary>
        private sealed class LogMessageInfo
        {
            /// <summary>
            /// ログレベル
            /// </summary>
            private readonly LogConstant.LogLevel level;

            /// <summary>
            /// メッセージ
            /// </summary>
            private readonly string text;

            /// <summary>
            /// An immutable pair of a level and a template text, held as one value in the message
            /// table.
            /// </summary>
            public LogMessageInfo(LogConstant.LogLevel level, string text)
            {
                this.level = level;
                this.text = text;
            }

            public LogConstant.LogLevel GetLevel()
            {
                return this.level;
            }

            public string GetText()
            {
                return this.text;
            }
        }
    }
}
