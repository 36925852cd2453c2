/*
 * Saves an upload setting through EditorSettingManager and loads it back from a temporary data
 * folder. EditorConfig.DataPath is swapped for the test and restored in the finally block.
 */
using System.IO;
using Editor.Application.Manager;
using Editor.Domain.Config;
using Editor.Domain.Setting;
using Xunit;

namespace Editor.Tests.Domain
{
    public class ConfigTests
    {
        [Fact]
        public void UploadSettingSavedByTheSettingsManagerLoadsBack()
        {
            // The old path is kept so the finally block can put it back even if an assertion
            // fails.
            string lOld = EditorConfig.DataPath;
            EditorConfig.DataPath = Path.Combine(Path.GetTempPath(), "EditorDomainTests_" + Path.GetRandomFileName());
            try
            {
                Directory.CreateDirectory(EditorConfig.DataPath);
                // Nothing has been saved in the fresh folder yet, so the load gives null.
                Assert.Null(EditorSettingManager.LoadUploadSetting());

                EditorSettingManager.SaveUploadSetting(new UploadSetting { KeywordAddCount = 200, PlanUpdateCount = 3 });
                UploadSetting lLoaded = EditorSettingManager.LoadUploadSetting();

                Assert.Equal(200, lLoaded.KeywordAddCount);
                Assert.Equal(3, lLoaded.PlanUpdateCount);
                // A field never set keeps UploadSetting's own default after the round trip.
                Assert.Equal(new UploadSetting().GroupAddCount, lLoaded.GroupAddCount);
            }
            finally
            {
                Directory.Delete(EditorConfig.DataPath, true);
                EditorConfig.DataPath = lOld;
            }
        }
    }
}
