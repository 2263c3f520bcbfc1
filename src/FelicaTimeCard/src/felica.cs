/*
 * Wraps the native FeliCa reader/writer library "felica_for_vb" through P/Invoke and turns each
 * native call, which reports success as a bool, into a method that logs its outcome through Util.
 * A caller initializes the library, opens the reader/writer, then polls for cards and asks for
 * their system codes, and at the end disposes the library, which also closes the reader/writer.
 * Managed byte buffers are pinned with fixed so native code can write straight into them. Polling
 * checks each card's IDm against the MainForm's current id, so a repeat read of the same card is
 * reported as 0 rather than as a new card.
 */
using System;
using System.Runtime.InteropServices;

namespace FelicaSample
{
    public class Felica
    {
        /// <summary>
        /// Only Polling uses this, to fetch the id of the card it last accepted.
        /// </summary>
        MainForm form;

        /// <summary>
        /// Each native entry returns only a success flag; the reason for a failure is read
        /// afterwards with get_last_error_types.
        /// </summary>
        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool initialize_library();

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool dispose_library();

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool get_version_information(byte* version_information);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool get_version_number(ref ulong version_number);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool get_copyright_information(byte* copyright_information);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool open_reader_writer_auto();

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool reader_writer_is_open(ref bool open_flag);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool close_reader_writer();

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool get_last_error_types(ref int error_type , ref int rw_error_type);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool rw_set_plugins_home_directory(string plugins_home_directory);

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool rw_initialize_plugins();

        [DllImport("felica_for_vb", SetLastError = true)]
        unsafe static extern bool rw_get_active_plugin_list(byte* active_plugin_list);

        /// <summary>
        /// The caller supplies a 2-byte system code and 8-byte IDm and PMm buffers; the native side
        /// writes the card count back through the ref argument.
        /// </summary>
        [DllImport("felica_for_vb" , SetLastError = true)]
        unsafe static extern bool rw_polling(byte* system_code,byte time_slot,ref byte number_of_cards,byte* card_idm,byte* card_pmm);

        [DllImport("felica_for_vb" , SetLastError = true)]
        unsafe static extern bool rw_get_last_card_information(byte card_index,byte* card_idm,byte* card_pmm);

        [DllImport("felica_for_vb" , SetLastError = true)]
        unsafe static extern bool rw_request_system_code(byte* card_idm,ref byte number_of_system_codes,byte* system_code_list);

        [DllImport("felica_for_vb" , SetLastError = true)]
        unsafe static extern bool rw_check_firmware_version(byte module_number,byte* module_version);

        public Felica(MainForm form){
            this.form = form;
        }

        /// <summary>
        /// 最後に発生したエラーの種類を得る関数
        /// </summary>
        /// <param name="error_type">エラーの種類を得るための変数</param>
        /// <param name="rw_error_type">エラーの種類を得るための変数</param>
        /// <returns>true:正常終了 false:異常終了</returns>
        public bool GetLastErrorTypes(ref int error_type ,ref int rw_error_type){
            // Passes the native error codes through unchanged; both ref arguments are filled in by
            // the native call.
            bool result = get_last_error_types(ref error_type ,ref rw_error_type);
            return result;
        }

        /// <summary>
        /// FeliCa アクセスライブラリの初期化
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool InitLibrary()
        {
            bool result = false;
            
            // ライブラリの初期化
            result = initialize_library();
            // On failure it logs the message and the error details and stops, so no success
            // message is printed.
            if (result == false){
                Util.PrintMessage("Error: ライブラリの初期化に失敗しました．");
                Util.PrintError();
                return false;
            }
            Util.PrintMessage("ライブラリを初期化しました．");

            return true;
        }

        /// <summary>
        /// FeliCa アクセスライブラリを終了
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool DisposeLibrary(){
            bool result = false;

            // リーダライタが開かれていたら閉じる
            close_reader_writer();

            result = dispose_library();

            return result;
        }

        /// <summary>
        /// バージョン番号を取得
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public unsafe bool GetLibraryVersion(){
            bool result = false;
            // The native call reports no length, so the whole 40-byte buffer is later handed to
            // ConvertBytesToStr.
            byte[] version_information = new byte[40];

            // Pinning keeps the garbage collector from moving the array while native code writes
            // through the pointer.
            fixed (byte* pver = &version_information[0]){
                result = get_version_information(pver);
            }
            if (result == false){
                Util.PrintMessage("Error: Version番号の取得に失敗しました．");
                Util.PrintError();
                return false;
            }
            Util.PrintMessage("Version: {0}" ,Util.ConvertBytesToStr(version_information , version_information.Length));

            return true;
        }

        /// <summary>
        /// 著作権情報を取得
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public unsafe bool GetCopyrightInfo(){
            bool result = false;
            byte[] copyright_information = new byte[40];

            fixed (byte* pcopy = &copyright_information[0]){
                result = get_copyright_information(pcopy);
            }
            // This failure path logs only the message and not the error details.
            if (result == false){
                Util.PrintMessage("Error: 著作権情報の取得に失敗しました．");
                return false;
            }
            Util.PrintMessage("Copyright: {0}" , Util.ConvertBytesToStr(copyright_information , copyright_information.Length));

            return true;
        }

        /// <summary>
        /// プラグインリストの取得
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public unsafe bool GetActivePluginList(){
            bool result = false;
            // The value is only printed; if the variable is unset it is null, and the
            // concatenation prints nothing after "Plugin Path: ".
            string plugin_path = System.Environment.GetEnvironmentVariable("FELICA_PLUGINS");

            // The plugin list is written into this 2048-byte buffer and converted in full.
            byte[] active_plugin_list = new byte[2048];

            fixed (byte* plist = &active_plugin_list[0]){
                result = rw_get_active_plugin_list(plist);
            }
            if (result == false){
                Util.PrintMessage("プラグインリスト取得に失敗しました．");
                Util.PrintError();
                return false;
            }
            Util.PrintMessage("Plugin Path: " + plugin_path);
            Util.PrintMessage(Util.ConvertBytesToStr(active_plugin_list , active_plugin_list.Length));

            return true;
        }

        public unsafe bool CheckFirmwareVersion(){
            bool result = false;
            byte[] module_version = new byte[2];
            fixed(byte* pm = &module_version[0]){
                result = rw_check_firmware_version(0x7e , pm);
            }

            if (result == false){
                Util.PrintMessage("ファームウェアバージョンの取得に失敗しました");
                Util.PrintError();
                return false;
            }

            // Byte 1 is printed before byte 0, so a buffer of {0x05, 0x01} is shown as "1.5".
            Util.PrintMessage(true , "FirmWare Version: {0}.{1}" ,module_version[1] , module_version[0]);

            return true;
        }

        /// <summary>
        /// リーダライタを開く
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool OpenReaderWriterAuto(){
            bool result = false;
            bool open = false;

            // This call's result is overwritten; success is judged only by reader_writer_is_open
            // and by the open flag it writes, and both must be true.
            result = open_reader_writer_auto();
            result = reader_writer_is_open(ref open);
            if (result == false || open == false){
                Util.PrintMessage(true , "Pasoriを開けませんでした．");
                Util.PrintError();
                return false;
            }
            Util.PrintMessage(true , "Pasoriと接続しました.");

            return true;
        }

        /// <summary>
        /// リーダライタを閉じる
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool CloseReaderWriter(){
            bool result = false;

            result = close_reader_writer();
            if (result == false){
                Util.PrintMessage(true , "Pasoriとの接続を閉じられませんでした");
                Util.PrintError();
                return false;
            }
            Util.PrintMessage(true , "Pasoriとの接続を閉じました");
            return true;
        }

        /// <summary>
        /// FeliCaのポーリングを行う
        /// </summary>
        /// <returns>カードID 前回と同じカード:0 失敗:-1</returns>
        public unsafe long Polling()
        {
            bool result = false;

            byte[] system_code;

            byte time_slot , num_of_cards;
            byte[] card_idm , card_pmm;

            // 0xffff is passed as the system code, time slot 1 is requested, and num_of_cards
            // starts at 0 until the native call writes the count.
            system_code = new byte[2] { 0xff, 0xff }; // システムコードを 0xffff に設定 
            time_slot = 0x01;
            num_of_cards = 0x00;
            card_idm = new byte[8];
            card_pmm = new byte[8];

            fixed( byte* psystemcode = &system_code[0] , pidm = &card_idm[0] , ppmm = &card_pmm[0] ){
                result = rw_polling(psystemcode , time_slot , ref num_of_cards , pidm , ppmm);
            }

            // -1 tells the caller the poll failed, as distinct from 0, which means the same card
            // was read again.
            if (result == false){
                Util.PrintError();
                return -1;
            }

            // The 8 IDm bytes are read as a long in the platform's byte order and compared with
            // the id the form holds, so holding the same card on the reader keeps returning 0.
            if (form.GetCurrentId() == BitConverter.ToInt64(card_idm, 0)){          //前回のidとの比較
                return 0;
            }

            Util.PrintMessage(true , "CardId: {0}" , BitConverter.ToInt64(card_idm , 0));
            Util.PrintMessage("CardPm: {0}" , BitConverter.ToInt64(card_pmm , 0));
            Util.PrintMessage("カード枚数: {0}" , num_of_cards);
            
            // The returned value is the same long that GetSystemCode turns back into bytes.
            return BitConverter.ToInt64(card_idm , 0);
        }

        public unsafe byte[] GetSystemCode(long id){
            bool result;

            byte number_of_system_codes = 0;

            // GetBytes reverses the ToInt64 used in Polling in the same byte order, so an id from
            // Polling gives back the card's original IDm bytes.
            byte[] card_idm = BitConverter.GetBytes(id);
            // Each system code takes 2 bytes, so only the first number_of_system_codes * 2 bytes
            // matter; for 3 codes that is 6 of the 256 bytes.
            byte[] system_code_list = new byte[256];

            fixed( byte* pidm = &card_idm[0] , pscl = &system_code_list[0] ){
                result = rw_request_system_code(pidm , ref number_of_system_codes , pscl);
            }

            if (result == false){
                Util.PrintMessage("データの受信に失敗しました");
                Util.PrintError();

                // On failure a one-element array is returned instead of null, so callers get an
                // array in every case.
                byte[] retval = new byte[1];
                return retval;
            }
            // BitConverter.ToString gives dash-separated hex for the log; for example, two codes
            // cover 4 bytes and print as four pairs.
            string str = BitConverter.ToString(system_code_list, 0, number_of_system_codes * 2);
            Util.PrintMessage("System Codes: {0}({1})", str, number_of_system_codes);
            // The returned array is those 2 * n bytes converted to a string and back through Util,
            // not the raw native buffer.
            str = Util.ConvertBytesToStr(system_code_list, number_of_system_codes * 2);
            byte[] code = Util.ConvertStrToBytes(str);

            return code;
        }
    }
}
