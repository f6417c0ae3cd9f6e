/*
 * Keeps a five-entry high-score table in static state, ranks new results into it, and saves and
 * loads it as XML in a storage container. The static hiScoreInfo field starts null, so InitScore
 * or LoadHiScore must run before UpdateHiScore or SaveHiScore use it. LoadHiScore falls back to
 * InitScore's defaults when the file is missing or unreadable. updatePos holds the rank (0–4)
 * written by the last UpdateHiScore call, or 5 when nothing was ranked.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PENTOMINON
{
    /// <summary>
    /// ハイスコア情報
    /// </summary>
    [Serializable]
    public class HiScoreInfo
    {
        /// <summary>
        /// Ordered best first. UpdateHiScore assumes exactly five slots.
        /// </summary>
        public ScoreInfo[] scoreInfos;

        public HiScoreInfo()
        {
            scoreInfos = new ScoreInfo[5];
        }
    }

    /// <summary>
    /// ハイスコア情報管理クラス
    /// </summary>
    public static class HiScoreControl
    {
        /// <summary>
        /// 更新された順位
        /// </summary>
        public static int updatePos;

        /// <summary>
        /// ハイスコア情報
        /// </summary>
        public static HiScoreInfo hiScoreInfo;

        /// <summary>
        /// ハイスコア情報初期化
        /// </summary>
        public static void InitScore()
        {
            // Defaults descend by a factor of ten (100000 down to 10), with levels 5 down to 1, so
            // the table starts sorted.
            hiScoreInfo = new HiScoreInfo();

            hiScoreInfo.scoreInfos[0].Name = "-";
            hiScoreInfo.scoreInfos[0].Score = 100000;
            hiScoreInfo.scoreInfos[0].Level = 5;

            hiScoreInfo.scoreInfos[1].Name = "-";
            hiScoreInfo.scoreInfos[1].Score = 10000;
            hiScoreInfo.scoreInfos[1].Level = 4;

            hiScoreInfo.scoreInfos[2].Name = "-";
            hiScoreInfo.scoreInfos[2].Score = 1000;
            hiScoreInfo.scoreInfos[2].Level = 3;

            hiScoreInfo.scoreInfos[3].Name = "-";
            hiScoreInfo.scoreInfos[3].Score = 100;
            hiScoreInfo.scoreInfos[3].Level = 2;

            hiScoreInfo.scoreInfos[4].Name = "-";
            hiScoreInfo.scoreInfos[4].Score = 10;
            hiScoreInfo.scoreInfos[4].Level = 1;
            // 5 is the "no rank updated" value, one past the last slot.
            updatePos = 5;
        }

        /// <summary>
        /// ハイスコア情報更新
        /// </summary>
        /// <param name="checkScore">更新する情報</param>
        public static void UpdateHiScore(ScoreInfo checkScore)
        {
            // 5 stays as the result when the score beats no slot, which leaves the table
            // unchanged.
            int index = 5;

            updatePos = 5;
            for (int i = 0; i < hiScoreInfo.scoreInfos.Length; i++)
            {
                // The first slot with a lower score wins. On an equal score, the new entry also
                // takes the slot if its level is at least as high, so it ranks above the older
                // one.
                if (hiScoreInfo.scoreInfos[i].Score < checkScore.Score)
                {
                    index = i;
                    break;
                }
                else if (hiScoreInfo.scoreInfos[i].Score == checkScore.Score)
                {
                    if (hiScoreInfo.scoreInfos[i].Level <= checkScore.Level)
                    {
                        index = i;
                        break;
                    }
                }
            }

            if (index < 5)
            {
                // Shifts slots index..3 down by one, which drops the old slot 4. For example, with
                // the default table and a score of 5000, index is 2. Slots 3 and 2 move to 4 and
                // 3, and 10 falls off.
                for (int j = 4; j >= index; j--)
                {
                    if (j <= 3)
                    {
                        hiScoreInfo.scoreInfos[j + 1] = hiScoreInfo.scoreInfos[j];
                    }

                }
                // Fields are assigned one by one into the freed slot.
                hiScoreInfo.scoreInfos[index].Level = checkScore.Level;
                hiScoreInfo.scoreInfos[index].Name = checkScore.Name;
                hiScoreInfo.scoreInfos[index].Score = checkScore.Score;
                updatePos = index;
            }
        }

        /// <summary>
        /// ハイスコア情報セーブ
        /// </summary>
        /// <param name="device">使用するストレージデバイス</param>
        public static void SaveHiScore(Microsoft.Xna.Framework.Storage.StorageDevice device)
        {
            // SaveHiScore and LoadHiScore use the same container and file name, so a save is read
            // back by the next load.
            Microsoft.Xna.Framework.Storage.StorageContainer container = device.OpenContainer("PENTOMINON");

            string fName = Path.Combine(container.Path, "hiscore.dat");
            FileStream fs = null;

            XmlSerializer serializer = new XmlSerializer(typeof(HiScoreInfo));

            try
            {
                // FileMode.Create replaces any existing file.
                fs = File.Open(fName, FileMode.Create);
                serializer.Serialize(fs, hiScoreInfo);
            }
            catch (Exception)
            {
                // Failures are reported through Envi and not rethrown, so the caller cannot tell
                // that the save failed.
                Envi.SaveError();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            container.Dispose();
            return;
        }

        /// <summary>
        /// ハイスコア情報ロード
        /// </summary>
        /// <param name="device">使用するストレージデバイス</param>
        /// <returns>ロード成功の場合はtrueを返す</returns>
        public static bool LoadHiScore(Microsoft.Xna.Framework.Storage.StorageDevice device)
        {
            Microsoft.Xna.Framework.Storage.StorageContainer container = device.OpenContainer("PENTOMINON");

            string fName = Path.Combine(container.Path, "hiscore.dat");

            bool result = false;

            // A missing file is the first-run case. Defaults are set and false is returned without
            // calling Envi.LoadError.
            if (!File.Exists(fName))
            {
                InitScore();
                container.Dispose();
                return false;
            }

            FileStream fs = null;

            XmlSerializer serializer = new XmlSerializer(typeof(HiScoreInfo));

            try
            {
                fs = File.Open(fName, FileMode.Open, FileAccess.Read);
                hiScoreInfo = (HiScoreInfo)serializer.Deserialize(fs);
                result = true;
            }
            catch (Exception)
            {
                // On a read or parse failure, hiScoreInfo is reset to the defaults before the
                // error is reported.
                InitScore();
                Envi.LoadError();
                result = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            container.Dispose();

            return result;
        }
    }
}
