using System;
using System.Windows.Controls;

namespace Editor.Application.Operate.Add
{
    /// <summary> Shows an idea as the search result shows it. </summary>
    internal static class PreviewHelper
    {
        /// <summary> Title, description and show URL, one a line. </summary>
        public static void PreviewIdea(IdeaPreviewModel aModel, TextBlock aPreview)
        {
            aPreview.Text = aModel.Title + Environment.NewLine + aModel.Desc1 + Environment.NewLine + aModel.ShowUrl;
        }
    }
}
