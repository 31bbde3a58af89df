using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lassalle.Flow;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;


/// <summary>
/// まとめて表示を行うためのUserControl
/// </summary>
public sealed class FlowDesignerPanel : UserControl {
    bool _isDragging;
    bool _isRightClicked;

    Point _dragStartMouse = new Point(0, 0);
    Point _dragStartScroll;

    MainForm _mainForm;
    Item _lastHitItem;
    Form _parentForm;

    public FlowDesignerPanel() {
        InitializeComponent();
    }

    /// <summary>
    /// リンクマップコントロールを返します
    /// </summary>
    /// <returns></returns>
    public ScrollableFlowView GetDiagram() {
        return _linkMap;
    }

    /// <summary>
    /// 親Formを返します.
    /// </summary>
    /// <returns></returns>
    public Form GetParentForm() {
        return _parentForm;
    }

    /// <summary>
    /// 親Formを設定.
    /// </summary>
    /// <param name="parentForm">親form</param>
    public void SetParentForm(Form parentForm) {
        _parentForm = parentForm;
    }

    /// <summary>
    /// リンクマップの表示に必要な設定
    /// </summary>
    /// <param name="view"></param>
    /// <param name="mainForm"></param>
    public void ConfigureDiagram(ScrollableFlowView view, MainForm mainForm) {
        _mainForm = mainForm;
        //親を指定
        view.controller = this;

        view.AutoScroll = true;  //自動スクロール有効
        view.BackColor = SystemColors.Window;  // バックカラーを指定
        view.PageUnit = GraphicsUnit.Pixel;  // 単位はpixel
        view.CanShowJumps = false; // ジャンプ表示OFF
        view.SelectionChange += (sender, e) =>  // アイテム選択
        {
            _mainForm.UpdateNodeMenu();
        };
        view.AutoScrollMinSize = new Size(2000, 2000);  //自動スクロールの最小サイズ

        // 各種設定のOFF化
        view.CanChangeDst = false;
        view.CanChangeOrg = false;
        view.CanDrawCaption = false;
        view.CanDrawLink = false;
        view.CanDrawNode = false;
        view.CanEditContentItem = false;
        view.CanMoveItems = false;
        view.CanMultiSelect = false;
        view.CanSizeItems = false;
        view.CanStretchLink = false;
        view.IsSelectionHandleDisplayed = false;
        view.TaskManager.CanUndoRedo = false;

        // Node(記事)の設定
        view.NodeModel.Font = new Font(StringTable.cud(435776113), 9, FontStyle.Regular, GraphicsUnit.Point, 128);  // フォント
        view.NodeModel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
        view.NodeModel.FillColor = mainForm.Config.articleColor;  //塗りつぶし色(記事の背景色を指定)
        view.NodeModel.GradientColor = mainForm.Config.articleColor;  // 記事の色
        view.NodeModel.ShapeFamily = ShapeFamily.Path;  // パス
        view.NodeModel.TextPosition = TextPosition.CenterMiddle;  // 中心(TextMARGINを指定している場合は,右寄せ)
        view.NodeModel.TextMargin = new Padding(5, 8, 5, 8); // 余白
        view.NodeModel.ImagePosition = ImagePosition.LeftMiddle;  // 画像位置は左
        view.NodeModel.ImageMargin = new Padding(2, 2, 2, 2); //画像余白
        view.NodeModel.GraphicsPath = PathBuilder.CreatePath(PathShape.dfo); // 形状
        view.NodeModel.IsEditable = false; // エディットOFF
        view.NodeModel.IsXMoveable = false; // 左右移動OFF
        view.NodeModel.IsYMoveable = false; // 上下移動OFF
        view.NodeModel.IsXSizeable = false; //左右サイズ変更OFF
        view.NodeModel.IsYSizeable = false; //上下サイズ変更OFF
        view.NodeModel.IsInLinkable = false;  // 接続線をつなぐことを禁止
        view.NodeModel.IsOutLinkable = false; // 接続線をつなぐことを禁止

        // Link(繋がる線)の設定
        view.LinkModel.IsSelectable = false;
        view.LinkModel.IsStretchable = false;
        view.LinkModel.LineStyle = LineStyle.Polyline;  //折れ線
        view.LinkModel.DrawColor = Color.Black;
        view.LinkModel.FillColor = Color.White;
        view.LinkModel.IsAdjustOrg = false;  // 変更OFF
        view.LinkModel.IsAdjustDst = false;  // 変更OFF
    }

    /// <summary>
    /// マウスホイール
    /// </summary>
    /// <param name="e"></param>
    public void ForwardMouseEvent(MouseEventArgs e) {
        _mainForm.ScrollOrZoom(e);
    }

    public void SetHorizontalScroll(short x) {
        var position = _linkMap.AutoScrollPosition;
        position.X = x;
        // The getter gives the scroll offset negated; the setter takes it positive.
        position.Y = -position.Y;
        _linkMap.AutoScrollPosition = position;
    }

    /// <summary>
    /// 全カラーリセット.
    /// </summary>
    public void ResetItemHighlights() {
        foreach (Node node in _linkMap.Items.OfType<Node>().ToArray()) {
            node.DrawColor = _linkMap.NodeModel.DrawColor;
            node.Thickness = _linkMap.NodeModel.Thickness;
        }

        foreach (Link link in _linkMap.Items.OfType<Link>().ToArray()) {
            link.DrawColor = _linkMap.LinkModel.DrawColor;
            link.Thickness = _linkMap.LinkModel.Thickness;
        }

        if (_mainForm.Config.linkInfoWindowOpened) {
            _mainForm.ShowLinksOfShownPage();
        }
    }

    /// <summary>
    /// マウスホバー.
    /// </summary>
    void LinkMap_MouseHover(object sender, EventArgs e) {
        _mainForm.IsMapBusy();
    }

    /// <summary>
    /// マウス移動(ドラッグスクロール・ハイライト).
    /// </summary>
    void LinkMap_MouseMove(object sender, MouseEventArgs e) {
        if (_mainForm.IsMapBusy()) {
            return;
        }
        try {
            if (_isDragging) {
                int deltaX = e.X - _dragStartMouse.X;
                int deltaY = e.Y - _dragStartMouse.Y;
                Point position = _dragStartScroll;
                position.X -= deltaX;
                position.Y -= deltaY;
                _linkMap.AutoScrollPosition = position;
                return;
            }
            if (_linkMap.SelectedItems.Count != 0) {
                return;
            }
            if (_linkMap.HitItem != null) {
                if (!ReferenceEquals(_lastHitItem, _linkMap.HitItem)) {
                    _lastHitItem = _linkMap.HitItem;
                    ResetItemHighlights();
                    if (_linkMap.HitItem.GetType() == typeof(Node)) {
                        Node node = (Node)_linkMap.HitItem;
                        _mainForm.ShowHoveredPage(((MainForm.NodeTag)node.Tag).Url, node.Text, false);
                        node.DrawColor = _mainForm.Config.highLightColor;
                        node.Thickness = 2f;
                        foreach (Link link in node.Links) {
                            link.DrawColor = _mainForm.Config.highLightColor;
                            link.Thickness = 2f;
                            Node linkedNode = node.GetLinkedNode(link);
                            linkedNode.DrawColor = _mainForm.Config.highLightColor;
                            linkedNode.Thickness = 2f;
                        }
                        if (_mainForm.Config.linkInfoWindowOpened) {
                            _mainForm.ShowLinksOf(((MainForm.NodeTag)node.Tag).Url);
                        }
                    } else if (_linkMap.HitItem.GetType() == typeof(Link)) {
                        Link link = (Link)_linkMap.HitItem;
                        link.DrawColor = _mainForm.Config.highLightColor;
                        link.Thickness = 2f;
                    } else {
                        ResetItemHighlights();
                    }
                }
            } else {
                if (_linkMap.Items.OfType<Node>().ToArray().Length != 0) {
                    ResetItemHighlights();
                }
                _lastHitItem = null;
            }
        } catch (Exception ex) {
            if (AppDefaults.EnableDebugFeatures) {
                _mainForm.ReportException(ResourceStrings.LoadText049(), ex);
            }
        }
    }

    /// <summary>
    /// マウスが離れた.
    /// </summary>
    void LinkMap_MouseLeave(object sender, EventArgs e) {
        _isDragging = false;
        if (_mainForm.IsMapBusy()) {
            return;
        }
        if (_linkMap.SelectedItems.Count != 0) {
            return;
        }
        ResetItemHighlights();
    }

    /// <summary>
    /// マウスボタン押下.
    /// </summary>
    void LinkMap_MouseDown(object sender, MouseEventArgs e) {
        if (_mainForm.IsMapBusy()) {
            return;
        }
        if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
            _isDragging = true;
            _dragStartMouse.X = e.X;
            _dragStartMouse.Y = e.Y;
            _dragStartScroll.X = -_linkMap.AutoScrollPosition.X;
            _dragStartScroll.Y = -_linkMap.AutoScrollPosition.Y;
            if (e.Button == MouseButtons.Right) {
                _isRightClicked = true;
                if (_linkMap.HitItem != null && _linkMap.HitItem.GetType() == typeof(Node)) {
                    _linkMap.UnselectAll();
                    ((Node)_linkMap.HitItem).IsSelected = true;
                }
            } else {
                _isRightClicked = false;
            }
        } else if (e.Button == MouseButtons.XButton1) {
            _mainForm.GoBack();  // 戻る
        } else if (e.Button == MouseButtons.XButton2) {
            _mainForm.GoForward();  // 進む
        }
    }

    /// <summary>
    /// マウスボタン解放.
    /// </summary>
    void LinkMap_MouseUp(object sender, MouseEventArgs e) {
        _isDragging = false;
        if (_mainForm.IsMapBusy()) {
            return;
        }
        if (_isRightClicked) {
            _isRightClicked = false;
            if (_linkMap.HitItem != null && _linkMap.HitItem.GetType() == typeof(Node)) {
                Node node = (Node)_linkMap.HitItem;
                if (node.IsSelected) {
                    _mainForm.ShowMapMenu(node);
                }
            }
        }
    }

    /// <summary>
    /// ダブルクリック表示.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void LinkMap_MouseDoubleClick(object sender, MouseEventArgs e) {
        _mainForm.OpenHitNode();
    }
 
    /*
    * Ctrl+クリックでタグ貼り付け
    * */
    void LinkMap_MouseClick(object sender, MouseEventArgs e) {
        if ((Control.ModifierKeys & Keys.Control) == Keys.Control) {    //Ctrl:タグ貼り付け
            _mainForm.CopyHitNodeLink();
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponent() {
        var resources = new ComponentResourceManager(typeof(FlowDesignerPanel));
        _linkMap = new ScrollableFlowView();
        // 
        // _linkMap
        // 
        this.SuspendLayout();
        _linkMap.BackColor = SystemColors.Window;
        _linkMap.CaptionModel.Dock = DockStyle.None;
        _linkMap.CaptionModel.FillColor = Color.Transparent;
        _linkMap.CaptionModel.Font = new Font(StringTable.cud(435776113), 9, FontStyle.Regular, GraphicsUnit.Point, 0);
        _linkMap.CaptionModel.GradientColor = Color.Transparent;
        _linkMap.CaptionModel.Location = (PointF)resources.GetObject(StringTable.cud(435776089));
        _linkMap.CaptionModel.ShadowSize = new Size(8, 8);
        _linkMap.CaptionModel.ShapeFamily = ShapeFamily.Rectangle;
        _linkMap.CaptionModel.Size = new SizeF(0F, 0F);
        _linkMap.CaptionModel.Tag = null;
        _linkMap.CaptionModel.Thickness = 1F;
        _linkMap.CaptionModel.ZOrder = -1;
        resources.ApplyResources(_linkMap, StringTable.cud(435778566));
        _linkMap.LinkModel.Font = new Font(StringTable.cud(435776113), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        _linkMap.LinkModel.JumpSize = 3F;
        _linkMap.LinkModel.ShadowSize = new Size(8, 8);
        _linkMap.LinkModel.Tag = null;
        _linkMap.LinkModel.Thickness = 1F;
        _linkMap.LinkModel.ZOrder = -1;
        _linkMap.LinkSelectionAreaWidth = 6F;
        _linkMap.Name = StringTable.cud(435778566);
        _linkMap.NodeModel.Font = new Font(StringTable.cud(435776113), 9, FontStyle.Regular, GraphicsUnit.Point, 128);
        _linkMap.NodeModel.GradientColor = SystemColors.Window;
        _linkMap.NodeModel.Location = (PointF)resources.GetObject(StringTable.cud(435776401));
        _linkMap.NodeModel.ShadowSize = new Size(8, 8);
        _linkMap.NodeModel.Size = new SizeF(0F, 0F);
        _linkMap.NodeModel.Tag = null;
        _linkMap.NodeModel.Thickness = 1F;
        _linkMap.NodeModel.ZOrder = -1;
        _linkMap.PinColor2 = Color.Yellow;
        _linkMap.RemovePointDistance = 6F;
        _linkMap.MouseClick += this.LinkMap_MouseClick;  // タグ貼り付け用
        _linkMap.MouseDoubleClick += this.LinkMap_MouseDoubleClick; // ダブルクリック表示
        _linkMap.MouseDown += this.LinkMap_MouseDown;
        _linkMap.MouseLeave += this.LinkMap_MouseLeave;
        _linkMap.MouseHover += this.LinkMap_MouseHover;
        _linkMap.MouseMove += this.LinkMap_MouseMove;
        _linkMap.MouseUp += this.LinkMap_MouseUp;   
        // 
        // FlowDesignerPanel
        // 
        resources.ApplyResources(this, StringTable.cud(435776247));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Window;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(_linkMap);
        this.Name = StringTable.cud(435778576);
        this.ResumeLayout(false);

    }

    IContainer components;
    ScrollableFlowView _linkMap;
}
