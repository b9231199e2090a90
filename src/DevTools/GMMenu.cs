/*
 * Builds a tree of GM menus whose nodes hold named items. Items can be run by index, by name, or
 * by a slash-separated path walked down the tree. Running by index saves the input to PlayerPrefs
 * so it becomes the next default. The other two ways return null on success or an error message on
 * failure.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace DevTools
{
    /// <summary>
    /// GMMenu 逐层包含了菜单和子菜单的数据构成
    /// </summary>
    public class GMMenu
    {
        public string menuName;
        public List<GMItem> gmItems;
        public List<GMMenu> childMenus;

        public GMMenu()
        {
            menuName = "GMMenu";
            gmItems = new List<GMItem>();
            childMenus = new List<GMMenu>();
        }

        /// <summary>
        /// Returns the existing child with this name, so repeated calls never add duplicates.
        /// </summary>
        public GMMenu AddChildMenuIfNeed(string menuName)
        {
            foreach (var menu in childMenus)
            {
                if (menu.menuName == menuName)
                    return menu;
            }
            var childMenu = new GMMenu();
            childMenu.menuName = menuName;
            childMenus.Add(childMenu);
            return childMenu;
        }

        public void AddGMItem(string menuPath, string itemName, Action itemFunc, string defaultInput, Action guiFunc)
        {
            var item = new GMItem();
            item.menuPath = menuPath;
            item.itemName = itemName;
            // A null or empty defaultInput makes an ExecuteImmediately item whose saved text falls
            // back to itemName. Otherwise it makes a WithInput item that falls back to
            // defaultInput. A previously saved value wins either way.
            var oneExecute = string.IsNullOrEmpty(defaultInput);
            item.type = oneExecute ? GMItemType.ExecuteImmediately : GMItemType.WithInput;
            item.defaultInput = PlayerPrefs.GetString(item.prefKey, oneExecute ? itemName : defaultInput);
            item.itemFunc = itemFunc;
            item.guiFunc = guiFunc;
            gmItems.Add(item);
        }

        public void ExecuteGMItem(int index, string input)
        {
            // An out-of-range index throws from the List indexer.
            var item = gmItems[index];
            PlayerPrefs.SetString(item.prefKey, input);
            item.defaultInput = input;
            item.itemFunc();
        }

        public string ExecuteGMItem(string name)
        {
            for (int i = 0, imax = gmItems.Count; i < imax; i++)
            {
                var item = gmItems[i];
                if (item.itemName == name)
                {
                    item.itemFunc();
                    return null;
                }
            }
            return "执行失败，" + menuName + " 中没有 " + name + " 子项";
        }

        public string ExecuteGMItemByPath(string menuPath)
        {
            var menu = this;
            string[] splits = menuPath.Split(new[] { '/' });
            // Every segment but the last names a submenu. For example, "A/B/Run" walks A, then B,
            // and runs item Run there, while a path with no slash runs on this menu.
            for (int i = 0, imax = splits.Length - 2; i <= imax; i++)
            {
                menu = menu.FindChildMenu(splits[i]);
                if (menu == null)
                {
                    break;
                }
            }
            if (menu != null)
            {
                var item = splits[splits.Length - 1];
                return menu.ExecuteGMItem(item);
            }
            return "执行失败，没找到对应 GM 项目：" + menuPath;
        }

        private GMMenu FindChildMenu(string child)
        {
            for (int i = 0, imax = childMenus.Count; i < imax; i++)
            {
                if (childMenus[i].menuName == child)
                    return childMenus[i];
            }
            return null;
        }
    }
}
