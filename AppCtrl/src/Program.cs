/*
 * Starts the Windows Forms application: it creates one AppControl and one TopMenu, keeps both in
 * static fields for other code, and runs the message loop on the menu.
 */
using System;
using System.Windows.Forms;
using AppCtrl;

namespace AppCtrl
{
    static class Program
    {
        public static TopMenu topMenu;
        public static AppControl mainCtrl;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Both settings calls must run before any window is created, which is why they come
            // ahead of the constructions below.
            Application.SetCompatibleTextRenderingDefault(false);

            // メインコントローラー生成
            mainCtrl = new AppControl();

            // トップメニュー生成
            topMenu = new TopMenu(); 

            // メッセージループ作成 
            Application.Run(topMenu); // メイン
        }
    }
}
