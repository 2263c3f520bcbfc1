/*
 * Maps the numeric status codes of a FeliCa card library to human-readable Japanese messages. Each
 * status is an integer constant from 1000 to 1062, and GetFelicaErrorMessage turns one of them
 * into its text through a single switch. The class keeps no state, so the lookup can be called
 * from anywhere, in any order, any number of times. Only codes declared here have text; any other
 * integer yields an empty string.
 */
namespace FelicaSample
{

    /// <summary>
    /// Holds one internal const per status code, numbered consecutively from 1000 to 1062, with a
    /// Japanese comment stating its meaning. Because they are compile-time constants they can serve
    /// as case labels in the switch below. A new code therefore needs both a constant and a
    /// matching case, or its lookup silently returns an empty string. C# rejects duplicate case
    /// values, so reusing an existing number for a new constant that also gets a case will not
    /// compile.
    /// </summary>
    class FelicaErrors
    {
        /* エラーは発生していません */
        internal const int FELICA_ERROR_NOT_OCCURRED = 1000;

        /* 未定義のエラーです */
        internal const int FELICA_UNKNOWN_ERROR = 1001;

        /* 関数の引数が不正です */
        internal const int FELICA_ILLEGAL_ARGUMENT = 1002;

        /* メモリの確保が出来ません */
        internal const int FELICA_MEMORY_ALLOCATION_ERROR = 1003;

        /* スレッドの生成に失敗しました */
        internal const int FELICA_THREAD_CREATION_ERROR = 1004;

        /* ライブラリが初期化されていません */
        internal const int FELICA_LIBRARY_NOT_INITIALIZED = 1005;

        /* ライブラリは既に初期化されています */
        internal const int FELICA_LIBRARY_ALREADY_INITIALIZED = 1006;

        /* 不正なファイル名が指定されました */
        internal const int FELICA_INVALID_FILE_NAME = 1007;

        /* ファイルを見つけることが出来ません */
        internal const int FELICA_FILE_NOT_FOUND = 1008;

        /* ファイルをオープンすることが出来ません */
        internal const int FELICA_FILE_OPEN_ERROR = 1009;

        /* ファイルがオープンされていません */
        internal const int FELICA_FILE_NOT_OPENED = 1010;

        /* ファイルは既にオープンされています */
        internal const int FELICA_FILE_ALREADY_OPENED = 1011;

        /* 不正なディレクトリ名が指定されました */
        internal const int FELICA_INVALID_DIRECTORY_NAME = 1012;

        /* ディレクトリを見つけることが出来ません */
        internal const int FELICA_DIRECTORY_NOT_FOUND = 1013;

        /* ディレクトリをオープンすることが出来ません */
        internal const int FELICA_DIRECTORY_OPEN_ERROR = 1014;

        /* ディレクトリがオープンされていません */
        internal const int FELICA_DIRECTORY_NOT_OPENED = 1015;

        /* ディレクトリは既にオープンされています */
        internal const int FELICA_DIRECTORY_ALREADY_OPENED = 1016;

        /* 不正なポート名が指定されました */
        internal const int FELICA_INVALID_COMMUNICATIONS_PORT_NAME = 1017;

        /* ポートを見つけることが出来ません */
        internal const int FELICA_COMMUNICATIONS_PORT_NOT_FOUND = 1018;

        /* ポートをオープンすることが出来ません */
        internal const int FELICA_COMMUNICATIONS_PORT_OPEN_ERORR = 1019;

        /* ポートがオープンされていません */
        internal const int FELICA_COMMUNICATIONS_PORT_NOT_OPENED = 1020;

        /* ポートは既にオープンされています */
        internal const int FELICA_COMMUNICATIONS_PORT_ALREADY_OPENED = 1021;

        /* 通信タイムアウトの値が不正です */
        internal const int FELICA_INVALID_TIME_OUT = 1022;

        /* 通信ボーレートの値が不正です */
        internal const int FELICA_INVALID_BAUD_RATE = 1023;

        /* リトライカウントの値が不正です */
        internal const int FELICA_INVALID_RETRY_COUNT = 1024;

        /* リーダ・ライタコントロールライブラリが見つかりません */
        internal const int FELICA_READER_WRITER_CONTROL_LIBRARY_NOT_FOUND = 1025;

        /* リーダ・ライタコントロールライブラリのロードに失敗しました */
        internal const int FELICA_READER_WRITER_CONTROL_LIBRARY_LOAD_ERROR = 1026;

        /* リーダ・ライタのオープンに失敗しました */
        internal const int FELICA_READER_WRITER_OPEN_ERROR = 1027;

        /* リーダ・ライタを自動認識できません */
        internal const int FELICA_READER_WRITER_OPEN_AUTO_ERROR = 1028;

        /* リーダ・ライタがオープンされていません */
        internal const int FELICA_READER_WRITER_NOT_OPENED = 1029;

        /* リーダ・ライタが既にオープンされています */
        internal const int FELICA_READER_WRITER_ALREADY_OPENED = 1030;

        /* リーダ・ライタとの再接続に失敗しました */
        internal const int FELICA_READER_WRITER_RECONNECT_ERROR = 1031;

        /* カードがかざされたときに送信するメッセージの登録に失敗しました */
        internal const int FELICA_MESSAGE_OF_CARD_FIND_REGISTRATION_ERROR = 1032;

        /* カードを見失なったときに送信するメッセージの登録に失敗しました */
        internal const int FELICA_MESSAGE_OF_CARD_LOSS_REGISTRATION_ERROR = 1033;

        /* コールバックパラメータが設定されていません */
        internal const int FELICA_CALL_BACK_PARAMETERS_NOT_SETTED = 1034;

        /* コールバックを行うための連続ポーリングが開始されていません */
        internal const int FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_NOT_STARTED = 1035;

        /* ポーリングに失敗しました */
        internal const int FELICA_POLLING_ERROR = 1036;

        /* カードのモードの取得に失敗しました */
        internal const int FELICA_REQUEST_RESPONSE_ERROR = 1037;

        /* カードのエリア・サービスキーバージョンの取得に失敗しました */
        internal const int FELICA_REQUEST_SERVICE_ERROR = 1038;

        /* カードとの相互認証に失敗しました */
        internal const int FELICA_MUTUAL_AUTHENTICATION_ERROR = 1039;

        /* カードからのデータの読み込みに失敗しました */
        internal const int FELICA_READ_BLOCK_ERROR = 1040;

        /* カードへのデータの書き込みに失敗しました */
        internal const int FELICA_WRITE_BLOCK_ERROR = 1041;

        /* カードからの鍵のないサービスデータの読み込みに失敗しました */
        internal const int FELICA_READ_BLOCK_WITHOUT_ENCRYPTION_ERROR = 1042;

        /* カードへの鍵のないサービスデータの書き込みに失敗しました */
        internal const int FELICA_WRITE_BLOCK_WIHTOUT_ENCRYPTION_ERROR = 1043;

        /* コミュニケートスルーコマンドの発行に失敗しました */
        internal const int FELICA_DUMB_ERROR = 1044;

        /* アクセスキーの生成に失敗しました */
        internal const int FELICA_MAKE_ACCESS_KEYS_ERROR = 1045;

        /* まだ一度もポーリングが行われていません */
        internal const int FELICA_CARD_INFORMATION_NOT_FOUND = 1046;

        /* カードの情報の取得に失敗しました */
        internal const int FELICA_CARD_INFORMATION_ACCESS_ERROR = 1047;

        /* カードのインデックスが不正なためカードの情報を取得できませんでした */
        internal const int FELICA_INVALID_CARD_INDEX = 1048;

        /* ポーリングの時に取得したカードIDmと関数引数のIDmが一致しなかったため処理を中断しました */
        internal const int FELICA_CARD_IDM_UNMATCHED = 1049;

        /* 相互認証が行われていません */
        internal const int FELICA_MUTUAL_AUTHENTICATION_NOT_DONE = 1050;

        /* 鍵のないサービスへの読み書きに相互認証が必要なサービスが指定されました */
        internal const int FELICA_ILLEGAL_SERVICE_SETTED = 1051;

        /* ブロックリストを自動生成できないサービス (Cash Back,Decrement)  が指定されました */
        internal const int FELICA_BLOCK_LIST_GENERATION_ERROR = 1052;

        /* FeliCa アクセスライブラリの API の呼び出し (DLL の立ち上げ) に失敗しました */
        internal const int FELICA_ACCESS_LIBRARY_FUNCTION_ERROR = 1053;

        /* 鍵の変更に失敗しました */
        internal const int FELICA_EXCHANGE_KEY_ERROR = 1054;

        /* 連続ポーリングはすでに起動しています */
        internal const int FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_ALREADY_STARTED = 1055;

        /* リーダライタが接続されたときに送信するメッセージ登録に失敗しました */
        internal const int FELICA_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR = 1056;

        /* リーダライタが抜かれたときに送信するメッセージ登録に失敗しました */
        internal const int FELICA_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR = 1057;

        /* プラグアンドプレイ監視は起動していません */
        internal const int FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED = 1058;

        /* プラグアンドプレイ監視はすでに起動しています */
        internal const int FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED = 1059;

        /* この OS では実装されていいない API です */
        internal const int FELICA_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME = 1060;

        /* カードのシステムコードリスト取得に失敗しました */
        internal const int FELICA_REQUEST_SYSTEM_CODE_ERROR = 1061;

        /* カードのサービスコードリスト取得に失敗しました */
        internal const int FELICA_SEARCH_SERVICE_CODE_ERROR = 1062;


        /// <summary>
        /// Returns the Japanese text for a status code by matching it against every declared
        /// constant. For example, passing 1036 matches FELICA_POLLING_ERROR and returns the
        /// polling-failure text, while 999, 1063, 0 or a negative value matches no case and returns
        /// an empty string. The text is returned exactly as written below, including the single
        /// space that some entries carry at the start or end. It is not always word-for-word the
        /// same as the comment beside the constant.
        /// </summary>
        public static string GetFelicaErrorMessage(int id){
            // Starts as an empty string, so any code without a case falls through the switch and
            // returns "" rather than null; callers can test for an empty result instead of a null.
            string result = "";

            // The switch has no default branch; the initial value of result covers every unmatched
            // code.
            switch(id){
            // Code 1000 reports success, so a caller that passes every status to this method gets
            // a message even when nothing went wrong.
            case FELICA_ERROR_NOT_OCCURRED:
                result = "エラーは発生していません";
                break;

            case FELICA_UNKNOWN_ERROR:
                result = "未定義のエラーです";
                break;

            case FELICA_ILLEGAL_ARGUMENT:
                result = "関数の引数が不正です";
                break;

            case FELICA_MEMORY_ALLOCATION_ERROR:
                result = "メモリの確保が出来ません";
                break;

            case FELICA_THREAD_CREATION_ERROR:
                result = "スレッドの生成に失敗しました";
                break;

            // Codes 1005 and 1006 describe library initialization: calling before it is
            // initialized, or initializing it a second time.
            case FELICA_LIBRARY_NOT_INITIALIZED:
                result = "ライブラリが初期化されていません";
                break;

            case FELICA_LIBRARY_ALREADY_INITIALIZED:
                result = "ライブラリは既に初期化されています";
                break;

            // Codes 1007 to 1011 cover file access: a bad name, a missing file, an open failure,
            // not opened, or already opened.
            case FELICA_INVALID_FILE_NAME:
                result = "不正なファイル名が指定されました";
                break;

            case FELICA_FILE_NOT_FOUND:
                result = "ファイルを見つけることが出来ません";
                break;

            case FELICA_FILE_OPEN_ERROR:
                result = "ファイルをオープンすることが出来ません";
                break;

            case FELICA_FILE_NOT_OPENED:
                result = "ファイルがオープンされていません";
                break;

            case FELICA_FILE_ALREADY_OPENED:
                result = "ファイルは既にオープンされています";
                break;

            // Codes 1012 to 1016 follow the same five-step pattern as the file codes, but for
            // directories.
            case FELICA_INVALID_DIRECTORY_NAME:
                result = "不正なディレクトリ名が指定されました";
                break;

            case FELICA_DIRECTORY_NOT_FOUND:
                result = "ディレクトリを見つけることが出来ません";
                break;

            case FELICA_DIRECTORY_OPEN_ERROR:
                result = "ディレクトリをオープンすることが出来ません";
                break;

            case FELICA_DIRECTORY_NOT_OPENED:
                result = "ディレクトリがオープンされていません";
                break;

            case FELICA_DIRECTORY_ALREADY_OPENED:
                result = "ディレクトリは既にオープンされています";
                break;

            // Codes 1017 to 1021 repeat that pattern for the communications port. The texts for
            // 1017 and 1018 end with a space, and the text for 1021 begins with one.
            case FELICA_INVALID_COMMUNICATIONS_PORT_NAME:
                result = "不正なポート名が指定されました ";
                break;

            case FELICA_COMMUNICATIONS_PORT_NOT_FOUND:
                result = "ポートを見つけることが出来ません ";
                break;

            case FELICA_COMMUNICATIONS_PORT_OPEN_ERORR:
                result = "ポートをオープンすることが出来ません";
                break;

            case FELICA_COMMUNICATIONS_PORT_NOT_OPENED:
                result = "ポートがオープンされていません";
                break;

            case FELICA_COMMUNICATIONS_PORT_ALREADY_OPENED:
                result = " ポートは既にオープンされています";
                break;

            // Codes 1022 to 1024 reject out-of-range communication settings: timeout, baud rate
            // and retry count.
            case FELICA_INVALID_TIME_OUT:
                result = "タイムアウトの値が不正です";
                break;

            case FELICA_INVALID_BAUD_RATE:
                result = "ボーレートの値が不正です";
                break;

            case FELICA_INVALID_RETRY_COUNT:
                result = "リトライカウントの値が不正です";
                break;

            // Codes 1025 to 1031 concern the reader/writer: finding and loading its control
            // library, opening it manually or by auto-detection, open state, and reconnection.
            case FELICA_READER_WRITER_CONTROL_LIBRARY_NOT_FOUND:
                result = "FeliCa リーダ・ライタコントロールライブラリを見つけることが出来ません";
                break;

            case FELICA_READER_WRITER_CONTROL_LIBRARY_LOAD_ERROR:
                result = "FeliCa リーダ・ライタコントロールライブラリのロードに失敗しました ";
                break;

            case FELICA_READER_WRITER_OPEN_ERROR:
                result = "リーダ・ライタのオープンに失敗しました ";
                break;

            case FELICA_READER_WRITER_OPEN_AUTO_ERROR:
                result = "リーダ・ライタを自動認識できません ";
                break;

            case FELICA_READER_WRITER_NOT_OPENED:
                result = "リーダ・ライタがオープンされていません";
                break;

            case FELICA_READER_WRITER_ALREADY_OPENED:
                result = "リーダ・ライタは既にオープンされています ";
                break;

            case FELICA_READER_WRITER_RECONNECT_ERROR:
                result = "リーダ・ライタとの再接続に失敗しました ";
                break;

            // Codes 1032 and 1033 report failure to register the messages sent when a card is
            // presented or lost.
            case FELICA_MESSAGE_OF_CARD_FIND_REGISTRATION_ERROR:
                result = "カードがかざされたときに送信するメッセージの登録に失敗しました ";
                break;

            case FELICA_MESSAGE_OF_CARD_LOSS_REGISTRATION_ERROR:
                result = "カードを見失なったときに送信するメッセージの登録に失敗しました ";
                break;

            case FELICA_CALL_BACK_PARAMETERS_NOT_SETTED:
                result = "コールバックパラメータが設定されていません ";
                break;

            // Codes 1034, 1035 and 1055 form the callback-polling state set: callback parameters
            // not set, continuous polling not started, and polling already started.
            case FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_NOT_STARTED:
                result = "コールバックを行うための連続ポーリングが開始されていません ";
                break;

            case FELICA_POLLING_ERROR:
                result = "ポーリングに失敗しました ";
                break;

            // Codes 1037 to 1045 each name a card command that failed: mode request, area and
            // service key version request, mutual authentication, reading and writing blocks with
            // and without keys, the communicate-through command, and access key generation.
            case FELICA_REQUEST_RESPONSE_ERROR:
                result = "カードのモードの取得に失敗しました";
                break;

            case FELICA_REQUEST_SERVICE_ERROR:
                result = "カードのエリア・サービスキーバージョンの取得に失敗しました";
                break;

            case FELICA_MUTUAL_AUTHENTICATION_ERROR:
                result = "カードとの相互認証に失敗しました ";
                break;

            case FELICA_READ_BLOCK_ERROR:
                result = "カードからのデータの読み込みに失敗しました";
                break;

            case FELICA_WRITE_BLOCK_ERROR:
                result = "カードへのデータの書き込みに失敗しました ";
                break;

            case FELICA_READ_BLOCK_WITHOUT_ENCRYPTION_ERROR:
                result = "カードからの鍵のないサービスデータの読み込みに失敗しました ";
                break;

            case FELICA_WRITE_BLOCK_WIHTOUT_ENCRYPTION_ERROR:
                result = "カードへの鍵のないサービスデータの書き込みに失敗しました ";
                break;

            case FELICA_DUMB_ERROR:
                result = "コミュニケートスルーコマンドの発行に失敗しました ";
                break;

            case FELICA_MAKE_ACCESS_KEYS_ERROR:
                result = "アクセスキーの生成に失敗しました ";
                break;

            // Code 1046 means no polling has happened yet, so there is no card information to
            // return.
            case FELICA_CARD_INFORMATION_NOT_FOUND:
                result = "まだ一度もポーリングが行われていません";
                break;

            case FELICA_CARD_INFORMATION_ACCESS_ERROR:
                result = "カードの情報の取得に失敗しました ";
                break;

            // Code 1048 rejects a card index that cannot be used to fetch card information. Its
            // text begins with a space.
            case FELICA_INVALID_CARD_INDEX:
                result = " カードのインデックスが不正なためカードの情報を取得できませんでした";
                break;

            // Code 1049 aborts an operation because the card IDm passed as an argument differs
            // from the IDm captured during polling.
            case FELICA_CARD_IDM_UNMATCHED:
                result = "ポーリングの時に取得したカード IDm と関数引数のカード IDm が一致しなかったため処理を中断しました ";
                break;

            // Codes 1050 and 1051 enforce authentication rules: authentication has not been done,
            // or a service that needs mutual authentication was passed to a keyless read or write.
            case FELICA_MUTUAL_AUTHENTICATION_NOT_DONE:
                result = "相互認証が行われていません ";
                break;

            case FELICA_ILLEGAL_SERVICE_SETTED:
                result = "鍵のないサービスへの読み書きに相互認証が必要なサービスが指定されました";
                break;

            // Code 1052 is returned for Cash Back and Decrement services, for which the block list
            // cannot be built automatically.
            case FELICA_BLOCK_LIST_GENERATION_ERROR:
                result = "ブロックリストを自動生成することが出来ないサービス (Cash Back and Decrement) が指定されました ";
                break;

            // Code 1053 covers a failed call into the FeliCa access library API; the constant's
            // comment also mentions starting the DLL.
            case FELICA_ACCESS_LIBRARY_FUNCTION_ERROR:
                result = "FeliCa アクセスライブラリの API の呼び出しに失敗しました";
                break;

            case FELICA_EXCHANGE_KEY_ERROR:
                result = "鍵の変更に失敗しました";
                break;

            case FELICA_SUCCESSIVE_POLLING_FOR_CALL_BACK_ALREADY_STARTED:
                result = "連続ポーリングはすでに起動しています";
                break;

            // Codes 1056 and 1057 mirror 1032 and 1033, but for reader/writer connection and
            // removal rather than card events.
            case FELICA_MESSAGE_OF_READER_WRITER_CONNECT_REGISTRATION_ERROR:
                result = "リーダライタが接続されたときに送信するメッセージ登録に失敗しました";
                break;

            case FELICA_MESSAGE_OF_READER_WRITER_PULLOUT_REGISTRATION_ERROR:
                result = "リーダライタが抜かれたときに送信するメッセージ登録に失敗しました ";
                break;

            // Codes 1058 and 1059 track the plug-and-play watch, not started or already started,
            // in the same way as the polling pair.
            case FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_NOT_STARTED:
                result = "プラグアンドプレイ監視は起動していません ";
                break;

            case FELICA_PLUG_AND_PLAY_WATCH_FOR_CALL_BACK_ALREADY_STARTED:
                result = "プラグアンドプレイ監視はすでに起動しています";
                break;

            // Code 1060 marks an API that is not implemented on the current operating system.
            case FELICA_API_NOT_IMPLEMENTED_FOR_THIS_PLATHOME:
                result = "この OS では実装されていいない API です ";
                break;

            // Codes 1061 and 1062 report failure to read the card's system code list and its
            // service code list.
            case FELICA_REQUEST_SYSTEM_CODE_ERROR:
                result = "カードのシステムコードリストの取得に失敗しました";
                break;

            case FELICA_SEARCH_SERVICE_CODE_ERROR:
                result = "カードのサービスコードリストの取得に失敗しました ";
                break;
            }
            
            // Either the matched text or the initial empty string; the method never throws for any
            // integer input.
            return result;
        }
    }

}
