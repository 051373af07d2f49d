/*
 * Works with the gif files in an Items folder under the current directory. getImages loads them
 * into a ListView's small image list and records their file names in the shared itemList, in the
 * same order. getItems lists the same files in a ComboBox without their extensions. getIndex turns
 * a name back into a position in itemList, so it only finds anything after getImages has filled
 * the list. checkAuthorName tests a string for characters that a file path cannot hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace DotaHeroBrowser
{
    internal static class ProgramControl
    {
        public static List<string> itemList = new List<string>();

        public static void getImages(ListView lv)
        {
            ImageList iList = new ImageList();
            // Clearing first keeps itemList aligned with the new image list, so a position in one
            // is the same image in the other.
            itemList.Clear();

            string imagePath = Environment.CurrentDirectory + "\\Items";
            if (Directory.Exists(imagePath))
            {
                DirectoryInfo directory = new DirectoryInfo(imagePath);
                FileInfo[] items = directory.GetFiles();

                foreach (FileInfo item in items)
                {
                    if (item.Name.Contains("gif"))
                    {
                        iList.Images.Add(System.Drawing.Image.FromFile(imagePath + "\\" + item.Name));
                        ProgramControl.itemList.Add(item.Name);
                    }
                }

                iList.ImageSize = new Size(25, 25);
                lv.SmallImageList = iList;

            }
        }

        public static void getItems(ComboBox cb)
        {
            string imagePath = Environment.CurrentDirectory + "\\Items";
            if (Directory.Exists(imagePath))
            {
                DirectoryInfo directory = new DirectoryInfo(imagePath);
                FileInfo[] items = directory.GetFiles();

                foreach (FileInfo item in items)
                {
                    if (item.Name.Contains("gif"))
                    {
                        // Only the text before the first dot is kept, so "Blink.Dagger.gif"
                        // becomes "Blink".
                        string[] name = item.Name.Split('.');
                        cb.Items.Add(name[0]);
                    }
                }
            }
        }

        public static int getIndex(string itemName)
        {
            int returnValue = 0;
            // With an empty itemList the loop never runs and 0 is returned; with no match the
            // result is Count + 1, past the last image.
            foreach (string itemN in ProgramControl.itemList)
            { 
                   // The first name containing itemName wins: with ["a.gif","b.gif"] and "b", the
                   // first pass sets 3, the second matches and returns 1.
                   if (itemN.Contains(itemName))
                   {
                       returnValue = int.Parse(ProgramControl.itemList.IndexOf(itemN).ToString());
                       break;
                   }
                   else
                   {
                       returnValue = ProgramControl.itemList.Count + 1;
                   }
            }

           
           return returnValue;
        }

        public static bool checkAuthorName(string name)
        {
            // A true result means the name contains at least one of these characters.
            string[] illegal = { "/", @"\", ":", "?", ">", "<", "|", "\"" };

            foreach (string c in illegal)
            {
                if (name.Contains(c))
                    return true;
                    
            }

            return false;
        }

        
    }


}
