using System;

namespace FileUpdateCommon.Model.Log
{
    /// <summary>
    /// Xmlファイル格納用オブジェクト
    /// </summary>
    public class LogFileDataModel
    {
        /// <summary>
        /// ログレベルを取得する
        /// </summary>
        public LogConstant.LogLevel Level
        {
            // Typed as LogConstant.LogLevel, whereas LogRow stores the level as a ushort.
            get; set;
        }

        /// <summary>
        /// メッセージＩＤを取得する
        /// </summary>
        public ushort Id
        {
            get; set;
        }

        ///<summary>
        /// パラメータを取得する
        ///</summary>
        public string[] DisplayParams
        {
            // Held as string arrays, whereas LogRow stores the parameters as byte arrays.
            get;set;
        }

        /// <summary>
        /// 非表示パラメータを取得する
        /// </summary>
        public string[] NonDisplayParams
        {
            get;set;
        }

        /// <summary>
        /// ログエントリ生成日時を取得する
        /// </summary>
        public DateTime CreateDate
        {
            get; set;
        }

        /// <summary>
        /// Xmlセキュリティコード
        /// </summary>
        public string SecurityCode
        {
            get;set;
        }
    }
}
