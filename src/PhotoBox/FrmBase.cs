/*
 * Main album window. One AlbumDAL instance serves every handler, and the shared SysVar.AlbumFile
 * ("" when none is open) and SysVar.PassWord decide which album is used. Opening or creating an
 * album closes the previous one, then LoadCategory rebuilds the tree and selects its root, whose
 * AfterSelect makes LoadPhotos fill the list. Menu actions use the selected node or items, whose
 * Tag holds the database Id as a string, write through the DAL and reload the tree or list.
 * InputText supplies every text prompt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Lorririx.API;
using Lorririx.API.RegistryCenter;

namespace Lorririx.PhotoBox
{
    /// <summary>
    /// 相册主窗口
    /// </summary>
    public partial class FrmBase : Form
    {
        AlbumDAL dal = new AlbumDAL();
        /// <summary>
        /// Kept for the form's lifetime so each column click can compare against the previous sort
        /// column and order.
        /// </summary>
        ListViewColumnSorter sorter = new ListViewColumnSorter();

        public FrmBase()
        {
            InitializeComponent();
        }

        private void FrmBase_Load(object sender, EventArgs e)
        {
            SoftDog.BindFileTypeContext();
            // 双击相册文件时由文件关联传入 "%1"
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so a second argument is opened as the album.
            if (args.Length > 1)
                OpenAlbum(args[1]);
        }

        #region 相册文件
        private void mnuNew_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "相册文件(*.pho)|*.pho";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The current album is closed only after the dialog returns OK, so cancelling
                // leaves it untouched.
                dal.CloseAlbum();
                dal.CreateAlbum(dlg.FileName);
                LoadCategory();
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "相册文件(*.pho)|*.pho";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    OpenAlbum(dlg.FileName);
            }
        }

        /// <summary>
        /// 打开相册,当前密码打不开时询问密码
        /// </summary>
        private void OpenAlbum(string albumFile)
        {
            dal.CloseAlbum();
            SysVar.AlbumFile = albumFile;
            // Retries until the album opens or the user cancels. getCategory is the probe, using
            // the current SysVar.PassWord. A failure closes SQLiteHelper's connection and prompts,
            // and the reply becomes the new password. Only a null reply closes the album and ends
            // the loop; an empty entry is tried as a password.
            while (true)
            {
                try
                {
                    dal.getCategory();
                    break;
                }
                catch
                {
                    SQLiteHelper.Close();
                }
                string passWord = InputText("打开相册", "请输入相册密码：", "", true);
                if (passWord == null)
                {
                    dal.CloseAlbum();
                    break;
                }
                SysVar.PassWord = passWord;
            }
            LoadCategory();
        }

        private void mnuPassWord_Click(object sender, EventArgs e)
        {
            // Does nothing when no album is open; only null means cancel, so an empty entry is
            // passed to SetPassWord.
            if (SysVar.AlbumFile == "")
                return;
            string passWord = InputText("修改密码", "请输入新密码：", "", true);
            if (passWord == null)
                return;
            if (dal.SetPassWord(passWord))
                MessageBox.Show(this, "密码已修改！", Text);
            else
                MessageBox.Show(this, "密码修改失败！", Text);
        }

        private void mnuCloseAlbum_Click(object sender, EventArgs e)
        {
            dal.CloseAlbum();
            LoadCategory();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 类别
        private void LoadCategory()
        {
            tvCategory.Nodes.Clear();
            tvCategory.SelectedNode = null; // Mono 清空节点后仍保留选中节点
            // LoadPhotos runs before the early return, so closing an album also empties the list
            // and the picture.
            LoadPhotos();
            if (SysVar.AlbumFile == "")
                return;
            TreeNode root = tvCategory.Nodes.Add(Path.GetFileNameWithoutExtension(SysVar.AlbumFile));
            // Tag "0" is the parent id passed to getChildCategories for top-level categories, and
            // marks this node as the album rather than a category.
            root.Tag = "0";
            AddChildCategories(root);
            tvCategory.ExpandAll();
            // Selecting the root raises AfterSelect, which lists every photo in the album.
            tvCategory.SelectedNode = root;
        }

        private void AddChildCategories(TreeNode parent)
        {
            // Depth-first: each row's Discript becomes the node text and its Id the Tag, then that
            // node's own children are added; the recursion ends only if the parent ids form a
            // tree.
            foreach (DataRow dr in dal.getChildCategories(parent.Tag.ToString()).Rows)
            {
                TreeNode node = parent.Nodes.Add(dr["Discript"].ToString());
                node.Tag = dr["Id"].ToString();
                AddChildCategories(node);
            }
        }

        /// <summary>
        /// 选中的类别节点,相册节点不算
        /// </summary>
        private TreeNode SelectedCategory()
        {
            TreeNode node = tvCategory.SelectedNode;
            // The root has no parent and its Tag is the album marker, so it is refused like an
            // empty selection. The message is shown here, so callers just return on null.
            if (node == null || node.Parent == null)
            {
                MessageBox.Show(this, "请先选择一个类别！", Text);
                return null;
            }
            return node;
        }

        private void mnuAddCategory_Click(object sender, EventArgs e)
        {
            if (SysVar.AlbumFile == "")
                return;
            string name = InputText("添加类别", "类别名称：", "", false);
            if (string.IsNullOrEmpty(name))
                return;
            TreeNode node = tvCategory.SelectedNode;
            // The new category goes under the selected node; the root's Tag "0" and an empty
            // selection both give parent id 0.
            dal.AddCategory(name, node == null ? 0 : int.Parse(node.Tag.ToString()));
            LoadCategory();
        }

        private void mnuRenameCategory_Click(object sender, EventArgs e)
        {
            TreeNode node = SelectedCategory();
            if (node == null)
                return;
            string name = InputText("重命名类别", "类别名称：", node.Text, false);
            if (string.IsNullOrEmpty(name))
                return;
            dal.RenameCategory(node.Tag.ToString(), name);
            // The node text is updated in place instead of reloading the tree.
            node.Text = name;
        }

        private void mnuDelCategory_Click(object sender, EventArgs e)
        {
            TreeNode node = SelectedCategory();
            if (node == null || MessageBox.Show(this, "删除类别“" + node.Text + "”及其中的照片？", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            DelCategory(node);
            LoadCategory();
        }

        private void DelCategory(TreeNode node)
        {
            // Children are deleted before their parent; for example, A with child B deletes B,
            // then A. The caller then rebuilds the tree, because the nodes still exist.
            foreach (TreeNode child in node.Nodes)
                DelCategory(child);
            dal.DelCategory(int.Parse(node.Tag.ToString()));
        }

        private void mnuExportCategory_Click(object sender, EventArgs e)
        {
            TreeNode node = SelectedCategory();
            if (node == null)
                return;
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK && !dal.ExportCategoryPhotos(node.Tag.ToString(), node.Text, dlg.SelectedPath))
                    MessageBox.Show(this, "导出失败！", Text);
            }
        }

        private void tvCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadPhotos();
        }
        #endregion

        #region 照片
        private void LoadPhotos()
        {
            // Thumbnails, list and preview are cleared together, so image indexes restart at 0 in
            // step with the items.
            lvPhotos.Items.Clear();
            imgThumbs.Images.Clear();
            picPhoto.Image = null;
            TreeNode node = tvCategory.SelectedNode;
            if (node == null)
                return;
            if (node.Parent == null) // 相册节点列出全部照片
            {
                lvPhotos.View = View.Details;
                foreach (DataRow dr in dal.getPhotoList().Rows)
                {
                    // The sub-item order matches the colId, colTitle, colDate and colCategory
                    // columns, and the Tag keeps the Id for later selection.
                    ListViewItem item = new ListViewItem(new string[] { dr["Id"].ToString(), dr["Title"].ToString(), dr["Date"].ToString(), dr["Category"].ToString() });
                    item.Tag = dr["Id"].ToString();
                    lvPhotos.Items.Add(item);
                }
            }
            else
            {
                lvPhotos.View = View.LargeIcon;
                foreach (DataRow dr in dal.getCategoryPhotos(node.Tag.ToString()).Rows)
                {
                    imgThumbs.Images.Add(ImageFactory.ByteToImage((byte[])dr["Photo"]));
                    // Count - 1 is the index of the image just added, so item n shows thumbnail n.
                    ListViewItem item = lvPhotos.Items.Add(dr["Title"].ToString(), imgThumbs.Images.Count - 1);
                    item.Tag = dr["Id"].ToString();
                }
            }
        }

        private List<string> SelectedPhotos()
        {
            List<string> lstId = new List<string>();
            foreach (ListViewItem item in lvPhotos.SelectedItems)
                lstId.Add(item.Tag.ToString());
            if (lstId.Count == 0)
                MessageBox.Show(this, "请先选择照片！", Text);
            return lstId;
        }

        private void lvPhotos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a single selection loads the full photo by its Id; none or several keep the
            // previous image.
            if (lvPhotos.SelectedItems.Count == 1)
                picPhoto.Image = ImageFactory.ByteToImage(dal.getPhoto(lvPhotos.SelectedItems[0].Tag.ToString()));
        }

        private void lvPhotos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the same column while it is ascending flips it to descending; anything else
            // starts ascending. Clicking column 1 twice gives ascending then descending, and then
            // column 2 gives ascending.
            if (e.Column == sorter.SortColumn && sorter.Order == SortOrder.Ascending)
                sorter.Order = SortOrder.Descending;
            else
                sorter.Order = SortOrder.Ascending;
            sorter.SortColumn = e.Column;
            lvPhotos.ListViewItemSorter = sorter;
            lvPhotos.Sort();
        }

        private void mnuImport_Click(object sender, EventArgs e)
        {
            TreeNode node = SelectedCategory();
            if (node == null)
                return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // All chosen files go to the selected category's Id; the list is reloaded only
                // when the dialog was accepted.
                dal.ImportPhoto(int.Parse(node.Tag.ToString()), dlg.FileNames);
            }
            LoadPhotos();
        }

        private void mnuRenamePhoto_Click(object sender, EventArgs e)
        {
            List<string> lstId = SelectedPhotos();
            if (lstId.Count == 0)
                return;
            string title = InputText("重命名照片", "照片名称：", "", false);
            if (string.IsNullOrEmpty(title))
                return;
            // Only the first selected photo is renamed, even when several are selected.
            dal.RenamePhoto(lstId[0], title);
            LoadPhotos();
        }

        private void mnuMovePhoto_Click(object sender, EventArgs e)
        {
            List<string> lstId = SelectedPhotos();
            if (lstId.Count == 0)
                return;
            string name = InputText("移动照片", "移动到类别：", "", false);
            if (string.IsNullOrEmpty(name))
                return;
            // The category is matched by exact name through a DataTable filter. Single quotes are
            // doubled so a name like a'b stays inside the string literal, and when names repeat,
            // rows[0] is used.
            DataRow[] rows = dal.getCategory().Select("Discript = '" + name.Replace("'", "''") + "'");
            if (rows.Length == 0)
            {
                MessageBox.Show(this, "没有类别“" + name + "”！", Text);
                return;
            }
            foreach (string photoId in lstId)
                dal.MovePhoto(int.Parse(rows[0]["Id"].ToString()), photoId);
            LoadPhotos();
        }

        private void mnuDelPhoto_Click(object sender, EventArgs e)
        {
            List<string> lstId = SelectedPhotos();
            if (lstId.Count == 0 || MessageBox.Show(this, "删除选中的照片？", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            dal.DelPhoto(lstId);
            LoadPhotos();
        }

        private void mnuExportPhoto_Click(object sender, EventArgs e)
        {
            List<string> lstId = SelectedPhotos();
            if (lstId.Count == 0)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "JPEG 图片(*.jpg)|*.jpg";
                // Only the first selected photo is exported, to the single chosen file name.
                if (dlg.ShowDialog(this) == DialogResult.OK && !dal.ExportPhotos(lstId[0], dlg.FileName))
                    MessageBox.Show(this, "导出失败！", Text);
            }
        }
        #endregion

        /// <summary>
        /// 文本输入框,取消时返回null
        /// </summary>
        private string InputText(string caption, string prompt, string value, bool passWord)
        {
            // The form is built in code: each button's DialogResult closes it with that result,
            // and AcceptButton and CancelButton map Enter and Escape. The using block disposes the
            // form after the text is read.
            using (Form dlg = new Form())
            {
                Label label = new Label();
                TextBox text = new TextBox();
                Button ok = new Button();
                Button cancel = new Button();
                label.SetBounds(12, 12, 260, 16);
                text.SetBounds(12, 32, 260, 21);
                ok.SetBounds(116, 64, 75, 23);
                cancel.SetBounds(197, 64, 75, 23);
                label.Text = prompt;
                text.Text = value;
                text.UseSystemPasswordChar = passWord;
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                dlg.Text = caption;
                dlg.ClientSize = new System.Drawing.Size(284, 98);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.MinimizeBox = dlg.MaximizeBox = false;
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                dlg.Controls.AddRange(new Control[] { label, text, ok, cancel });
                // Callers take null as cancel or closing the window, and a possibly empty string
                // as OK.
                return dlg.ShowDialog(this) == DialogResult.OK ? text.Text : null;
            }
        }
    }
}
