/*
 * Turns the series of one study into images, always through DicomListItem.GetImage: covers with
 * parallel frame counts, a cache list of nulls in series order, every frame of one series, or a
 * single frame. Only the cover path catches read errors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 一次检查的序列列表
    /// </summary>
    public class DicomList : List<DicomListItem>
    {
        /// <summary>
        /// 每个序列的第一帧作为封面，并返回每个序列的帧数。读取失败的序列封面为null，帧数为0
        /// </summary>
        public List<Image> GetCoverImageList(bool isNeedInfo, out List<int> counts)
        {
            // covers and counts stay parallel: position i in both belongs to series i, even when
            // that series failed to read.
            List<Image> covers = new List<Image>();
            counts = new List<int>();
            foreach (DicomListItem item in this)
            {
                Image cover = null;
                try
                {
                    cover = item.GetImage(0, isNeedInfo);
                }
                catch (Exception)
                {
                }
                covers.Add(cover);
                counts.Add(cover == null ? 0 : item.ImgCount);
            }
            return covers;
        }

        /// <summary>
        /// 每个序列一个null，表示还未缓存
        /// </summary>
        public List<List<Image>> GetInitImageList()
        {
            List<List<Image>> imgs = new List<List<Image>>();
            for (int i = 0; i < Count; i++)
            {
                imgs.Add(null);
            }
            return imgs;
        }

        /// <summary>
        /// 读取指定序列的全部图像
        /// </summary>
        public List<Image> GetImageListAt(int index, bool isNeedInfo)
        {
            List<Image> imgs = new List<Image>();
            // Nothing is caught here, so an error on any frame ends the call and no partial list
            // is returned; ImgCount is cached by the item after its first read.
            for (int i = 0; i < this[index].ImgCount; i++)
            {
                imgs.Add(this[index].GetImage(i, isNeedInfo));
            }
            return imgs;
        }

        public Image GetImageAt(int index, int frame, bool isNeedInfo)
        {
            // index picks the series and frame is 0-based; an index outside the list throws from
            // the List indexer.
            return this[index].GetImage(frame, isNeedInfo);
        }
    }
}
