/*
 * Holds an image edit: the columns it applies to and the image path.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 图片编辑 </summary>
    public class ImageEditModel
    {
        public List<string> Coloums { get; set; }

        public string ImagePath { get; set; }
    }
}
