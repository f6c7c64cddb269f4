/*
 * Runs the shared library's parts in turn from the command line: it loads one sheet through a
 * file-backed ConstantData and prints one column per row, packs and unpacks the third argument,
 * logs that text and the printed lines through a LogThread, prints the dirty flags two data
 * objects set, and drives GameGlobal's static battle state while printing its events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using OBRERIX.CW.SharedLibrary;

namespace Example
{
    /// <summary>
    /// The caller's part: each sheet is the file <name>.txt in one folder.
    /// </summary>
    class SheetFiles : ConstantData
    {
        private string _folder;

        public SheetFiles(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Returns empty text instead of throwing when the file is missing; the sheet name is the
        /// file name without .txt.
        /// </summary>
        protected override string GetTableData(string tableName)
        {
            string path = Path.Combine(_folder, tableName + ".txt");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: dotnet run --project example -- <sheet file> <column> <text>");
                return;
            }
            string text = args[2];

            Console.WriteLine("== 1. sheet");
            // Set before the first sheet lookup so that load failures are printed; the handler is
            // static and shared by every ConstantData.
            ConstantData.OnErrorEvent = error => Console.WriteLine("error: " + error);
            var sheets = new SheetFiles(Path.GetDirectoryName(Path.GetFullPath(args[0])));
            // The indexer loads and parses the sheet and yields null when the sheet is missing or
            // malformed, so the loop is then skipped.
            var table = sheets[Path.GetFileNameWithoutExtension(args[0])];
            var lines = new List<string>();
            if (table != null)
            {
                foreach (var row in table.Rows)
                {
                    lines.Add(row.Key + "\t" + row.Value[args[1]]);
                    Console.WriteLine(lines[lines.Count - 1]);
                }
            }

            Console.WriteLine("== 2. StringPacker");
            byte[] packed = StringPacker.Pack(text);
            Console.WriteLine("packed:   " + Encoding.UTF8.GetString(packed));
            Console.WriteLine("unpacked: " + StringPacker.UnPack(packed));

            Console.WriteLine("== 3. LogThread");
            var logThread = new LogThread();
            logThread.DumpMessageEvent += (type, messages) =>
            {
                Console.WriteLine("batch of type " + type + ":");
                foreach (var message in messages)
                    Console.WriteLine("  " + message.Message);
            };
            // The type must exist before messages are added, or those messages are dropped.
            logThread.CreateLogType(1, new LogData(1));
            logThread.Initial();
            logThread.AddLog(1, new LogMessage() { Message = text });
            foreach (var line in lines)
                logThread.AddLog(1, new LogMessage() { Message = line });
            // Gives the thread time to hand over a batch; Close then hands over anything still
            // queued.
            Thread.Sleep(3000);
            logThread.Close();

            Console.WriteLine("== 4. data flags");
            var player = new PlayerData();
            player.Money = 100;
            // Assigning the current value sets no flag, so only Money shows.
            player.UseCharacterId = player.UseCharacterId;
            Console.WriteLine("PlayerData flags: " + (PlayerData.DirtyFlag)player._flag);
            var character = new CharacterData();
            character.AddSkill(7, 1);
            // The same skill id again is ignored, so the count stays 1.
            character.AddSkill(7, 2);
            Console.WriteLine("CharacterData flags: " + (CharacterData.DirtyFlag)character._flag + ", skills: " + character.SkillList.Count);

            Console.WriteLine("== 5. GameGlobal");
            var gameGlobal = new GameGlobal();
            GameGlobal.OnStartBattleEvent += () => Console.WriteLine("OnStartBattleEvent, m_bIsBattling = " + GameGlobal.m_bIsBattling);
            GameGlobal.OnEndBattleEvent += win => Console.WriteLine("OnEndBattleEvent(" + win + "), m_bIsBattling = " + GameGlobal.m_bIsBattling);
            GameGlobal.OnChangeFighting += () => Console.WriteLine("OnChangeFighting, m_bFighting = " + GameGlobal.m_bFighting);
            GameGlobal.OnHeroChangeFace += () => Console.WriteLine("OnHeroChangeFace, m_bFace = " + GameGlobal.m_bFace);
            GameGlobal.OnBossScene += () => Console.WriteLine("OnBossScene");
            GameGlobal.OnStartBattle();
            GameGlobal.m_bFighting = true;
            GameGlobal.m_bFace = true;
            // The repeat raises nothing, as the face event fires only on a change.
            GameGlobal.m_bFace = true;
            GameGlobal.m_bBoss = true;
            // Because fighting is still true, ending first raises OnChangeFighting with false,
            // then OnEndBattleEvent.
            GameGlobal.OnEndBattle(true);
        }
    }
}
