/*
 * Turns the integer error codes of a card reader/writer library into Japanese messages for
 * display. The class holds one integer constant per code, running without gaps from 100 to 175.
 * Its one static method switches over those constants and returns the sentence that matches the
 * code. A code it does not know gives an empty string, not null. It keeps no state, so it can be
 * called from any place and in any order. The `String` type used by the method comes from the
 * System namespace imported here, so this using directive is needed as long as that name stays.
 */
using System;

namespace FelicaSample
{
    /// <summary>
    /// Holds 76 compile-time constants (100 through 175) and the lookup method that uses them. The
    /// class has no instance members and is never constructed here, so all use goes through the
    /// constants and the static method. Because the constants are `const`, each value is written
    /// into every place that reads it when that code is compiled. Changing a number means
    /// rebuilding all code that uses it, or it will keep the old value. The class has default
    /// (internal) access, so the public method can only be reached from inside this assembly.
    /// </summary>
    class FelicaRWErrors
    {
        /// <summary>
        /// エラーは発生していません
        /// </summary>
        internal const int RW_ERROR_NOT_OCCURRED = 100;

        /// <summary>
        /// 未定義のエラーです
        /// </summary>
        internal const int RW_UNKNOWN_ERROR = 101;

        /// <summary>
        /// 関数の引数が不正です
        /// </summary>
        internal const int RW_ILLEGAL_ARGUMENT = 102;

        /// <summary>
        /// メモリの確保が出来ません
        /// </summary>
        internal const int RW_MEMORY_ALLOCATION_ERROR = 103;

        /// <summary>
        /// スレッドの生成に失敗しました
        /// </summary>
        internal const int RW_THREAD_CREATION_ERROR = 104;

        /// <summary>
        /// ライブラリが初期化されていません
        /// </summary>
        internal const int RW_LIBRARY_NOT_INITIALIZED = 105;

        /// <summary>
        /// ライブラリは既に初期化されています
        /// </summary>
        internal const int RW_LIBRARY_ALREADY_INITIALIZED = 106;

        /// <summary>
        /// 不正なファイル名が指定されました
        /// </summary>
        internal const int RW_INVALID_FILE_NAME = 107;

        /// <summary>
        /// ファイルを見つけることが出来ません
        /// </summary>
        internal const int RW_FILE_NOT_FOUND = 108;

        /// <summary>
        /// ファイルをオープンすることが出来ません
        /// </summary>
        internal const int RW_FILE_OPEN_ERROR = 109;

        /// <summary>
        /// ファイルがオープンされていません
        /// </summary>
        internal const int RW_FILE_NOT_OPENED = 110;

        /// <summary>
        /// ファイルは既にオープンされています
        /// </summary>
        internal const int RW_FILE_ALREADY_OPENED = 111;

        /// <summary>
        /// 不正なディレクトリ名が指定されました
        /// </summary>
        internal const int RW_INVALID_DIRECTORY_NAME = 112;

        /// <summary>
        /// ディレクトリを見つけることが出来ません
        /// </summary>
        internal const int RW_DIRECTORY_NOT_FOUND = 113;

        /// <summary>
        /// ディレクトリをオープンすることが出来ません
        /// </summary>
        internal const int RW_DIRECTORY_OPEN_ERROR = 114;

        /// <summary>
        /// ディレクトリがオープンされていません
        /// </summary>
        internal const int RW_DIRECTORY_NOT_OPENED = 115;

        /// <summary>
        /// ディレクトリは既にオープンされています
        /// </summary>
        internal const int RW_DIRECTORY_ALREADY_OPENED = 116;

        /// <summary>
        /// 不正なポート名が指定されました
        /// </summary>
        internal const int RW_INVALID_COMMUNICATIONS_PORT_NAME = 117;

        /// <summary>
        /// ポートを見つけることが出来ません
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_NOT_FOUND = 118;

        /// <summary>
        /// ポートをオープンすることが出来ません
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_OPEN_ERORR = 119;

        /// <summary>
        /// ポートがオープンされていません
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_NOT_OPENED = 120;

        /// <summary>
        /// ポートは既にオープンされています
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_ALREADY_OPENED = 121;

        /// <summary>
        /// タイムアウトの値が不正です
        /// </summary>
        internal const int RW_INVALID_TIME_OUT = 122;

        /// <summary>
        /// ボーレートの値が不正です
        /// </summary>
        internal const int RW_INVALID_BAUD_RATE = 123;

        /// <summary>
        /// プラグインのホームディレクトリが設定されていません
        /// </summary>
        internal const int RW_PLUGINS_HOME_DIRECTORY_NOT_SETTED = 124;

        /// <summary>
        /// プラグインのホームディレクトリを見つけることが出来ません
        /// </summary>
        internal const int RW_PLUGINS_HOME_DIRECTORY_NOT_FOUND = 125;

        /// <summary>
        /// プラグインの初期化に失敗しました
        /// </summary>
        internal const int RW_PLUGINS_INITIALIZE_ERROR = 126;

        /// <summary>
        /// プラグインを見つけることが出来ません
        /// </summary>
        internal const int RW_PLUGIN_NOT_FOUND = 127;

        /// <summary>
        /// コマンド・プラグインを見つけることが出来ません
        /// </summary>
        internal const int RW_COMMAND_PLUGIN_NOT_FOUND = 128;

        /// <summary>
        /// デバイス・プラグインを見つけることが出来ません
        /// </summary>
        internal const int RW_DEVICE_PLUGIN_NOT_FOUND = 129;

        /// <summary>
        /// セキュリティ・プラグインを見つけることが出来ません
        /// </summary>
        internal const int RW_SECURITY_PLUGIN_NOT_FOUND = 130;

        /// <summary>
        /// テーブルへのアクセスに失敗しました
        /// </summary>
        internal const int RW_TABLE_ACCESS_ERROR = 131;

        /// <summary>
        /// コマンドが見つかりません
        /// </summary>
        internal const int RW_COMMAND_NOT_FOUND = 132;

        /// <summary>
        /// スクリプトの実行に失敗しました
        /// </summary>
        internal const int RW_SCRIPT_EXECUTION_ERROR = 133;

        /// <summary>
        /// ポートの初期化に失敗しました
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_INITIALIZE_ERROR = 134;

        /// <summary>
        /// ポートのタイムアウトの設定に失敗しました
        /// </summary>
        internal const int RW_COMMUNICATIONAS_PORT_SET_TIME_OUT_ERROR = 135;

        /// <summary>
        /// ポートのデバイスコントロールの設定が不正です
        /// </summary>
        internal const int RW_ILLEGAL_COMMUNICATIONS_PORT_STATUS = 136;

        /// <summary>
        /// ポートのマスキングに失敗しました
        /// </summary>
        internal const int RW_COMMUNICATIONS_PORT_MASKING_ERROR = 137;

        /// <summary>
        /// ポートのパージングに失敗しました
        /// </summary>
        internal const int RW_COMMUNICATIONAS_PORT_PURGING_ERROR = 138;

        /// <summary>
        /// 平文データの取得に失敗しました
        /// </summary>
        internal const int RW_PLAIN_DATA_LOAD_ERROR = 139;

        /// <summary>
        /// 平文データの保存に失敗しました
        /// </summary>
        internal const int RW_PLAIN_DATA_SAVE_ERROR = 140;

        /// <summary>
        /// 暗号文データの取得に失敗しました
        /// </summary>
        internal const int RW_CIPHER_DATA_LOAD_ERROR = 141;

        /// <summary>
        /// 暗号文データの保存に失敗しました
        /// </summary>
        internal const int RW_CIPHER_DATA_SAVE_ERROR = 142;

        /// <summary>
        /// 認証に必要な乱数列がセットされていません
        /// </summary>
        internal const int RW_RANDOM_NUMBER_NOT_SETTED = 143;

        /// <summary>
        /// トランザクション ID がセットされていません
        /// </summary>
        internal const int RW_TRANSACTION_ID_NOT_SETTED = 144;

        /// <summary>
        /// データを暗号化するために必要なトランザクションキーの取得に失敗しました
        /// </summary>
        internal const int RW_TRANSACTION_KEY_ACCESS_ERROR = 145;

        /// <summary>
        /// データを暗号化するために必要なトランザクションキーが不正です
        /// </summary>
        internal const int RW_ILLEGAL_TRANSACTION_KEY = 146;

        /// <summary>
        /// コミュニケーション・パリティーのチェックで不整合が生じました
        /// </summary>
        internal const int RW_COMMUNICATIONS_PARITY_ERROR = 147;

        /// <summary>
        /// リーダ・ライタから NACK を受信しました
        /// </summary>
        internal const int RW_NAK_RECEIVED = 148;

        /// <summary>
        /// リーダ・ライタからシンタックスエラーと通知されました
        /// </summary>
        internal const int RW_SYNTAX_ERROR = 149;

        /// <summary>
        /// リーダ・ライタから不正なパケットを受信しました
        /// </summary>
        internal const int RW_ILLEGAL_PACKET_RECEIVED = 150;

        /// <summary>
        /// 一回のセッションで通信出来るシーケンスの回数を越えました
        /// </summary>
        internal const int RW_SESSION_COUNT_OVER = 151;

        /// <summary>
        /// リーダ・ライタからの応答がありません
        /// </summary>
        internal const int RW_RESPONSE_PACKET_NOT_RECEIVED = 152;

        /// <summary>
        /// リーダ・ライタへのデータの送信に失敗しました
        /// </summary>
        internal const int RW_DATA_SENDING_ERROR = 153;

        /// <summary>
        /// リーダ・ライタへのデータの送信でタイムアウトしました
        /// </summary>
        internal const int RW_DATA_SENDING_TIME_OUT = 154;

        /// <summary>
        /// リーダ・ライタからのデータの受信に失敗しました
        /// </summary>
        internal const int RW_DATA_RECEIVING_ERROR = 155;

        /// <summary>
        /// リーダ・ライタからのデータの受信でタイムアウトしました
        /// </summary>
        internal const int RW_DATA_RECEIVING_TIME_OUT = 156;

        /// <summary>
        /// カードを補足することが出来ませんでした
        /// </summary>
        internal const int RW_CARD_NOT_FOUND = 157;

        /// <summary>
        /// カードのインデックスが不正なためカードの情報を取得できませんでした
        /// </summary>
        internal const int RW_INVALID_CARD_INDEX = 158;

        /// <summary>
        /// カードからエラーのステータスフラグを受信しました
        /// </summary>
        internal const int RW_CARD_STATUS_FLAG_ERROR = 159;

        /// <summary>
        /// コミュニケートスルーコマンドに対しての応答がありません
        /// </summary>
        internal const int RW_DUMB_RESPONSE_PACKET_NOT_RECEIVED = 160;

        /// <summary>
        /// ユーザーキーの指定方法が正しくありません
        /// </summary>
        internal const int RW_USER_KEY_ERROR = 161;

        /// <summary>
        /// 使用期限が切れています
        /// </summary>
        internal const int RW_USER_KEY_EXPIRATION = 162;

        /// <summary>
        /// コールバックパラメータが設定されていません
        /// </summary>
        internal const int RW_CALL_BACK_PARAMETERS_NOT_SETTED = 163;

        /// <summary>
        /// リーダライタが接続されたときに送信するメッセージ登録に失敗しました
        /// </summary>
        internal const int RW_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR = 164;

        /// <summary>
        /// リーダライタが抜かれたときに送信するメッセージ登録に失敗しました
        /// </summary>
        internal const int RW_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR = 165;

        /// <summary>
        /// プラグアンドプレイ監視は起動していません
        /// </summary>
        internal const int RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED = 166;

        /// <summary>
        /// プラグアンドプレイ監視はすでに起動しています
        /// </summary>
        internal const int RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED = 167;

        /// <summary>
        /// プラグアンドプレイ監視ウィンドウクラスの登録に失敗しました
        /// </summary>
        internal const int RW_WINDOW_CLASS_OF_PLUG_AND_PLAY_REGISTRATION_ERROR = 168;

        /// <summary>
        /// プラグアンドプレイ監視ウィンドウの作成に失敗しました
        /// </summary>
        internal const int RW_WINDOW_OF_PLUG_AND_PLAY_CREATE_ERROR = 169;

        /// <summary>
        /// GUID デバイス情報セットへのハンドルが取得できません
        /// </summary>
        internal const int RW_GUID_DEVICE_INFORMATION_SET_ERROR = 170;

        /// <summary>
        /// GUID インターフェイスデータが取得できません
        /// </summary>
        internal const int RW_GUID_INTERFACE_DATA_ERROR = 171;

        /// <summary>
        /// GUID シンボリック名が取得できません
        /// </summary>
        internal const int RW_GUID_SYMBOLIC_DATA_ERROR = 172;

        /// <summary>
        /// この OS では実装されていいない API です
        /// </summary>
        internal const int RW_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME = 173;

        /// <summary>
        /// カードのシステムコードリストの取得に失敗しました
        /// </summary>
        internal const int RW_REQUEST_SYSTEM_CODE_ERROR = 174;

        /// <summary>
        /// カードのサービスコードリストの取得に失敗しました
        /// </summary>
        internal const int RW_SEARCH_SERVICE_CODE_ERROR = 175;

        /// <summary>
        /// Looks up one error code and returns its message by running the switch below. Each
        /// constant from 100 to 175 has its own case, and that case stores one fixed Japanese
        /// sentence. The method never throws and has no side effects. For example, passing 148
        /// (RW_NAK_RECEIVED) returns "リーダ・ライタから NACK を受信しました". Passing 176, 0 or a negative number
        /// matches no case and returns "". To support a new code, add both a constant and a case.
        /// If only the constant is added, the method returns "" for that code.
        /// </summary>
        public static String GetFelicaRwErrorMessage(int id)
        {
            // The empty string is the result for any id without a case, because the default branch
            // leaves this value as it is. Callers can test the result with String.IsNullOrEmpty or
            // its length to find unknown codes. Starting with null instead would make those
            // callers handle a null result.
            String strErrorCode = "";

            // Every case label is one of the class's const fields, so the switch compiles to a
            // lookup on constant values. If two constants ever held the same number, the two
            // matching case labels would stop the file from compiling. Keep the values unique when
            // adding codes. Each branch sets the message and then breaks, so no case falls through
            // into the next one.
            switch (id)
            {
                // Code 100 means no error, yet it still returns a real sentence rather than "". A
                // caller that shows this method's result for every return value will therefore
                // print a "no error" message on success. It must compare against 100 itself if it
                // wants to show nothing in that case.
                case RW_ERROR_NOT_OCCURRED:						//エラーは発生していません
                    strErrorCode = "エラーは発生していません";
                    break;
                // Code 101 is the library's own "undefined error" message. Codes outside 100 to
                // 175 never reach this case; they go to the default branch and give an empty
                // string instead.
                case RW_UNKNOWN_ERROR:							//未定義のエラーです
                    strErrorCode = "未定義のエラーです";
                    break;
                case RW_ILLEGAL_ARGUMENT:						//関数の引数が不正です
                    strErrorCode = "関数の引数が不正です";
                    break;
                case RW_MEMORY_ALLOCATION_ERROR:				//メモリの確保が出来ません
                    strErrorCode = "メモリの確保が出来ません";
                    break;
                case RW_THREAD_CREATION_ERROR:					//スレッドの生成に失敗しました
                    strErrorCode = "スレッドの生成に失敗しました";
                    break;
                case RW_LIBRARY_NOT_INITIALIZED:				//ライブラリが初期化されていません
                    strErrorCode = "ライブラリが初期化されていません";
                    break;
                case RW_LIBRARY_ALREADY_INITIALIZED:			//ライブラリは既に初期化されています
                    strErrorCode = "ライブラリは既に初期化されています";
                    break;
                // Codes 107 through 116 form two parallel groups: 107 to 111 for files and 112 to
                // 116 for directories. Each group covers the same steps in the same order: invalid
                // name, not found, open failed, not opened, and already opened. So a directory
                // code is its file code plus 5; for example, 108 (file not found) and 113
                // (directory not found).
                case RW_INVALID_FILE_NAME:						//不正なファイル名が指定されました
                    strErrorCode = "不正なファイル名が指定されました";
                    break;
                case RW_FILE_NOT_FOUND:							//ファイルを見つけることが出来ません
                    strErrorCode = "ファイルを見つけることが出来ません";
                    break;
                case RW_FILE_OPEN_ERROR:						//ファイルをオープンすることが出来ません
                    strErrorCode = "ファイルをオープンすることが出来ません";
                    break;
                case RW_FILE_NOT_OPENED:						//ファイルがオープンされていません
                    strErrorCode = "ファイルがオープンされていません";
                    break;
                case RW_FILE_ALREADY_OPENED:					//ファイルは既にオープンされています
                    strErrorCode = "ファイルは既にオープンされています";
                    break;
                case RW_INVALID_DIRECTORY_NAME:					//不正なディレクトリ名が指定されました
                    strErrorCode = "不正なディレクトリ名が指定されました";
                    break;
                case RW_DIRECTORY_NOT_FOUND:					//ディレクトリを見つけることが出来ません
                    strErrorCode = "ディレクトリを見つけることが出来ません";
                    break;
                case RW_DIRECTORY_OPEN_ERROR:					//ディレクトリをオープンすることが出来ません
                    strErrorCode = "ディレクトリをオープンすることが出来ません";
                    break;
                case RW_DIRECTORY_NOT_OPENED:					//ディレクトリがオープンされていません
                    strErrorCode = "ディレクトリがオープンされていません";
                    break;
                case RW_DIRECTORY_ALREADY_OPENED:				//ディレクトリは既にオープンされています
                    strErrorCode = "ディレクトリは既にオープンされています";
                    break;
                // Codes 117 through 121 follow the same five-step order for communication ports:
                // invalid name, not found, open failed, not opened, and already opened. The names
                // and messages in this block are used as they are spelled in the constants, so a
                // case label must be copied exactly from its constant's name.
                case RW_INVALID_COMMUNICATIONS_PORT_NAME:		//不正なポート名が指定されました
                    strErrorCode = "不正なポート名が指定されました";
                    break;
                case RW_COMMUNICATIONS_PORT_NOT_FOUND:			//ポートを見つけることが出来ません
                    strErrorCode = "ポートを見つけることが出来ません";
                    break;
                case RW_COMMUNICATIONS_PORT_OPEN_ERORR:			//ポートをオープンすることが出来ません
                    strErrorCode = "ポートをオープンすることが出来ません";
                    break;
                case RW_COMMUNICATIONS_PORT_NOT_OPENED:			//ポートがオープンされていません
                    strErrorCode = "ポートがオープンされていません";
                    break;
                case RW_COMMUNICATIONS_PORT_ALREADY_OPENED:		//ポートは既にオープンされています
                    strErrorCode = "ポートは既にオープンされています";
                    break;
                case RW_INVALID_TIME_OUT:						//タイムアウトの値が不正です
                    strErrorCode = "タイムアウトの値が不正です";
                    break;
                case RW_INVALID_BAUD_RATE:						//ボーレートの値が不正です
                    strErrorCode = "ボーレートの値が不正です";
                    break;
                // Codes 124 through 130 are about plugins. 124 and 125 cover the plugin home
                // directory (not set, not found), 126 is the plugin setup step, and 127 through
                // 130 cover a plugin that cannot be found, first in general and then for command,
                // device and security plugins.
                case RW_PLUGINS_HOME_DIRECTORY_NOT_SETTED:		//プラグインのホームディレクトリが設定されていません
                    strErrorCode = "プラグインのホームディレクトリが設定されていません";
                    break;
                case RW_PLUGINS_HOME_DIRECTORY_NOT_FOUND:		//プラグインのホームディレクトリを見つけることが出来ません
                    strErrorCode = "プラグインのホームディレクトリを見つけることが出来ません";
                    break;
                case RW_PLUGINS_INITIALIZE_ERROR:				//プラグインの初期化に失敗しました
                    strErrorCode = "プラグインの初期化に失敗しました";
                    break;
                case RW_PLUGIN_NOT_FOUND:						//プラグインを見つけることが出来ません
                    strErrorCode = "プラグインを見つけることが出来ません";
                    break;
                case RW_COMMAND_PLUGIN_NOT_FOUND:				//コマンド・プラグインを見つけることが出来ません
                    strErrorCode = "コマンド・プラグインを見つけることが出来ません";
                    break;
                case RW_DEVICE_PLUGIN_NOT_FOUND:				//デバイス・プラグインを見つけることが出来ません
                    strErrorCode = "デバイス・プラグインを見つけることが出来ません";
                    break;
                case RW_SECURITY_PLUGIN_NOT_FOUND:	            //セキュリティ・プラグインを見つけることが出来ません
                    strErrorCode = "セキュリティ・プラグインを見つけることが出来ません";
                    break;
                case RW_TABLE_ACCESS_ERROR:						//テーブルへのアクセスに失敗しました
                    strErrorCode = "テーブルへのアクセスに失敗しました";
                    break;
                case RW_COMMAND_NOT_FOUND:						//コマンドが見つかりません
                    strErrorCode = "コマンドが見つかりません";
                    break;
                case RW_SCRIPT_EXECUTION_ERROR:					//スクリプトの実行に失敗しました
                    strErrorCode = "スクリプトの実行に失敗しました";
                    break;
                // Codes 134 through 138 report failures while setting up a port that is already
                // open: initialization, setting the timeout, device-control settings, masking and
                // purging. Two of these case labels use constant names spelled COMMUNICATIONAS.
                // They compile only because the constants above use the same spelling.
                case RW_COMMUNICATIONS_PORT_INITIALIZE_ERROR:	//ポートの初期化に失敗しました
                    strErrorCode = "ポートの初期化に失敗しました";
                    break;
                case RW_COMMUNICATIONAS_PORT_SET_TIME_OUT_ERROR://ポートのタイムアウトの設定に失敗しました
                    strErrorCode = "ポートのタイムアウトの設定に失敗しました";
                    break;
                case RW_ILLEGAL_COMMUNICATIONS_PORT_STATUS:		//ポートのデバイスコントロールの設定が不正です
                    strErrorCode = "ポートのデバイスコントロールの設定が不正です";
                    break;
                case RW_COMMUNICATIONS_PORT_MASKING_ERROR:		//ポートのマスキングに失敗しました
                    strErrorCode = "ポートのマスキングに失敗しました";
                    break;
                case RW_COMMUNICATIONAS_PORT_PURGING_ERROR:		//ポートのパージングに失敗しました
                    strErrorCode = "ポートのパージングに失敗しました";
                    break;
                // Codes 139 through 142 pair loading and saving, first for plain data and then for
                // cipher data. In each pair the save code is the load code plus 1; for example,
                // 141 is cipher load and 142 is cipher save.
                case RW_PLAIN_DATA_LOAD_ERROR:					//平文データの取得に失敗しました
                    strErrorCode = "平文データの取得に失敗しました";
                    break;
                case RW_PLAIN_DATA_SAVE_ERROR:					//平文データの保存に失敗しました
                    strErrorCode = "平文データの保存に失敗しました";
                    break;
                case RW_CIPHER_DATA_LOAD_ERROR:					//暗号文データの取得に失敗しました
                    strErrorCode = "暗号文データの取得に失敗しました";
                    break;
                case RW_CIPHER_DATA_SAVE_ERROR:					//暗号文データの保存に失敗しました
                    strErrorCode = "暗号文データの保存に失敗しました";
                    break;
                // Codes 143 through 146 report missing or bad inputs for the encryption step: the
                // random number used for authentication, the transaction ID, and the transaction
                // key (fetching it failed, or it is invalid).
                case RW_RANDOM_NUMBER_NOT_SETTED:				//認証に必要な乱数列がセットされていません
                    strErrorCode = "認証に必要な乱数列がセットされていません";
                    break;
                case RW_TRANSACTION_ID_NOT_SETTED:				//トランザクション ID がセットされていません
                    strErrorCode = "トランザクション ID がセットされていません";
                    break;
                case RW_TRANSACTION_KEY_ACCESS_ERROR:			//データを暗号化するために必要なトランザクションキーの取得に失敗しました
                    strErrorCode = "データを暗号化するために必要なトランザクションキーの取得に失敗しました";
                    break;
                case RW_ILLEGAL_TRANSACTION_KEY:				//データを暗号化するために必要なトランザクションキーが不正です
                    strErrorCode = "データを暗号化するために必要なトランザクションキーが不正です";
                    break;
                case RW_COMMUNICATIONS_PARITY_ERROR:			//コミュニケーション・パリティーのチェックで不整合が生じました
                    strErrorCode = "コミュニケーション・パリティーのチェックで不整合が生じました";
                    break;
                case RW_NAK_RECEIVED:							//リーダ・ライタから NACK を受信しました
                    strErrorCode = "リーダ・ライタから NACK を受信しました";
                    break;
                // The trailing comment here is a shorter wording of the message. The value
                // actually returned is the full sentence in the string literal on the next line,
                // which is the same as the constant's summary. The same holds for the timeout,
                // card-index and status-flag cases further down.
                case RW_SYNTAX_ERROR:							//リーダ・ライタからシンタックスエラーの通知
                    strErrorCode = "リーダ・ライタからシンタックスエラーと通知されました";
                    break;
                case RW_ILLEGAL_PACKET_RECEIVED:				//リーダ・ライタから不正なパケットを受信しました
                    strErrorCode = "リーダ・ライタから不正なパケットを受信しました";
                    break;
                case RW_SESSION_COUNT_OVER:						//一回のセッションで通信出来るシーケンスの回数を越えました
                    strErrorCode = "一回のセッションで通信出来るシーケンスの回数を越えました";
                    break;
                case RW_RESPONSE_PACKET_NOT_RECEIVED:			//リーダ・ライタからの応答がありません
                    strErrorCode = "リーダ・ライタからの応答がありません";
                    break;
                // Codes 153 through 156 split reader/writer traffic by direction and by kind of
                // failure. 153 and 154 are for sending (failure, timeout), and 155 and 156 are the
                // matching pair for receiving. A timeout code is always its failure code plus 1.
                case RW_DATA_SENDING_ERROR:						//リーダ・ライタへのデータの送信に失敗しました
                    strErrorCode = "リーダ・ライタへのデータの送信に失敗しました";
                    break;
                case RW_DATA_SENDING_TIME_OUT:					//リーダ・ライタへのデータの送信がタイムアウト
                    strErrorCode = "リーダ・ライタへのデータの送信でタイムアウトしました";
                    break;
                case RW_DATA_RECEIVING_ERROR:					//リーダ・ライタからのデータの受信に失敗しました
                    strErrorCode = "リーダ・ライタからのデータの受信に失敗しました";
                    break;
                case RW_DATA_RECEIVING_TIME_OUT:				//リーダ・ライタからのデータの受信がタイムアウト
                    strErrorCode = "リーダ・ライタからのデータの受信でタイムアウトしました";
                    break;
                // The message is taken from the string literal, so the sentence a user sees is the
                // one on the next line. If the trailing comment and the literal ever differ, the
                // literal is what counts.
                case RW_CARD_NOT_FOUND:							//カードを捕捉することが出来ませんでした
                    strErrorCode = "カードを補足することが出来ませんでした";
                    break;
                case RW_INVALID_CARD_INDEX:						//カードのインデックスが不正です
                    strErrorCode = "カードのインデックスが不正なためカードの情報を取得できませんでした";
                    break;
                case RW_CARD_STATUS_FLAG_ERROR:					//カードからエラーのステータスフラグを受信
                    strErrorCode = "カードからエラーのステータスフラグを受信しました";
                    break;
                case RW_DUMB_RESPONSE_PACKET_NOT_RECEIVED:		//コミュニケートスルーコマンドに対しての応答がありません
                    strErrorCode = "コミュニケートスルーコマンドに対しての応答がありません";
                    break;
                // Codes 161 and 162 are about the user key: 161 means the key was given in the
                // wrong form, and 162 means it has passed its usage limit. Both return their
                // summary text unchanged.
                case RW_USER_KEY_ERROR:							//ユーザーキーの指定方法が正しくありません
                    strErrorCode = "ユーザーキーの指定方法が正しくありません";
                    break;
                case RW_USER_KEY_EXPIRATION:					//使用期限が切れています
                    strErrorCode = "使用期限が切れています";
                    break;
                // Codes 163 through 169 cover plug-and-play watching with callbacks. They include
                // a missing callback parameter, registering the connect and pull-out messages,
                // whether watching has started, and creating the watch window class and window.
                case RW_CALL_BACK_PARAMETERS_NOT_SETTED:        //コールバックパラメータが設定されていません
                    strErrorCode = "コールバックパラメータが設定されていません";
                    break;
                case RW_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR://リーダライタが接続されたときに送信するメッセージ登録に失敗しました
                    strErrorCode = "リーダライタが接続されたときに送信するメッセージ登録に失敗しました";
                    break;
                case RW_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR://リーダライタが抜かれたときに送信するメッセージ登録に失敗しました
                    strErrorCode = "リーダライタが抜かれたときに送信するメッセージ登録に失敗しました";
                    break;
                case RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED:	//プラグアンドプレイ監視は起動していません
                    strErrorCode = "プラグアンドプレイ監視は起動していません";
                    break;
                case RW_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED:	//プラグアンドプレイ監視はすでに起動しています
                    strErrorCode = "プラグアンドプレイ監視はすでに起動しています";
                    break;
                case RW_WINDOW_CLASS_OF_PLUG_AND_PLAY_REGISTRATION_ERROR://プラグアンドプレイ監視ウィンドウクラスの登録に失敗しました
                    strErrorCode = "プラグアンドプレイ監視ウィンドウクラスの登録に失敗しました";
                    break;
                case RW_WINDOW_OF_PLUG_AND_PLAY_CREATE_ERROR:			//プラグアンドプレイ監視ウィンドウの作成に失敗しました
                    strErrorCode = "プラグアンドプレイ監視ウィンドウの作成に失敗しました";
                    break;
                // Codes 170 through 172 report failures when looking up a device by GUID: getting
                // the device information set handle, the interface data, or the symbolic name.
                case RW_GUID_DEVICE_INFORMATION_SET_ERROR:				//GUID デバイス情報セットへのハンドルが取得できません
                    strErrorCode = "GUID デバイス情報セットへのハンドルが取得できません";
                    break;
                case RW_GUID_INTERFACE_DATA_ERROR:						//GUID インターフェイスデータが取得できません
                    strErrorCode = "GUID インターフェイスデータが取得できません";
                    break;
                case RW_GUID_SYMBOLIC_DATA_ERROR:						//GUID シンボリック名が取得できません
                    strErrorCode = "GUID シンボリック名が取得できません";
                    break;
                case RW_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME:			//この OS では実装されていいない API です
                    strErrorCode = "この OS では実装されていいない API です";
                    break;
                // Codes 174 and 175 are the highest codes and have no trailing comments. Their
                // messages report that the card's system code list (174) or service code list
                // (175) could not be read.
                case RW_REQUEST_SYSTEM_CODE_ERROR:
                    strErrorCode = "カードのシステムコードリストの取得に失敗しました";
                    break;
                case RW_SEARCH_SERVICE_CODE_ERROR:
                    strErrorCode = "カードのサービスコードリストの取得に失敗しました";
                    break;
                // Any id not listed above ends up here and leaves the starting empty string
                // unchanged. This includes every value below 100 or above 175.
                default:
                    break;
            }
            // Returns the message chosen by the switch, or "" if no case matched. The returned
            // string is never null.
            return strErrorCode;
        }
    }
}
