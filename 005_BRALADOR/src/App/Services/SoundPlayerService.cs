using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using BRALADOR.Class;
using System.IO;
using static BRALADOR.Core.Win32Api;
using System.Threading;
using System.Threading.Tasks;

namespace App.Services
{
    class SoundPlayerService
    {
        SoundPlayer _currentPlayer;
        CancellationTokenSource _cts;
        private readonly object _lock = new object();
        public void PlaySoundList(List<SOUND_FILE_INFO> soundList)
        {

            lock (_lock)
            {
                _cts?.Cancel(); // 이전 재생 중단
                _cts = new CancellationTokenSource();
                CancellationToken token = _cts.Token;

                Task.Run(() =>
                {
                    try
                    {
                        for (int i = 0; i < soundList.Count; i++)
                        {
                            if (token.IsCancellationRequested) break;

                            using (SoundPlayer player = new SoundPlayer(
                                Path.Combine(Application.StartupPath, "Sound", soundList[i].FileName)))
                            {
                                    this._currentPlayer = player;
                                    if (i == (soundList.Count - 1))
                                    {
                                        player.Play(); // 마지막만 비동기
                                    }
                                    else
                                    {
                                        player.PlaySync(); // 블로킹 재생
                                    }
                                
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex, LogLevel.Error);
                    }
                }, token);
            }
        }
        public void Stop()
        {
            lock (_lock)
            {
                _cts?.Cancel(); // 재생 중단 요청

                var player = _currentPlayer;
                if (player == null) return;

                player.Stop();
            }
        }
        public void PlaySound(string sFile, bool bSync)
        {
            string sPath = "";
            sPath = Application.StartupPath + "\\Sound\\" + sFile;
            try
            {
                var player = new SoundPlayer(sPath);
               
                if (bSync)
                    player.PlaySync();
                else player.Play();
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }
    }
}
