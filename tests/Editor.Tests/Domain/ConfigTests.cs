using System.IO;
using System.Text.Json;
using Editor.Domain.Config;
using Editor.Domain.Setting;
using Xunit;

namespace Editor.Tests.Domain
{
    public class ConfigTests
    {
        [Fact]
        public void UploadSettingSavedInTheSettingsFileLoadsBackAndRulesTheUpload()
        {
            string lOld = EditorConfig.DataPath;
            EditorConfig.DataPath = Path.Combine(Path.GetTempPath(), "EditorDomainTests_" + Path.GetRandomFileName());
            try
            {
                var lSaved = new UploadSetting { KeywordAddCount = 200, PlanUpdateCount = 3 };
                Directory.CreateDirectory(EditorConfig.DataPath);
                File.WriteAllText(EditorConfig.EditorSettingFilePath, JsonSerializer.Serialize(lSaved));

                OnlineConfig.Upload = JsonSerializer.Deserialize<UploadSetting>(File.ReadAllText(EditorConfig.EditorSettingFilePath));

                Assert.StartsWith(EditorConfig.DataPath, EditorConfig.EditorSettingFilePath);
                Assert.Equal(200, OnlineConfig.Upload.KeywordAddCount);
                Assert.Equal(3, OnlineConfig.Upload.PlanUpdateCount);
                Assert.Equal(new UploadSetting().GroupAddCount, OnlineConfig.Upload.GroupAddCount);
            }
            finally
            {
                Directory.Delete(EditorConfig.DataPath, true);
                EditorConfig.DataPath = lOld;
                OnlineConfig.Upload = new UploadSetting();
            }
        }
    }
}
