using System;
using System.Collections.Generic;

/// <summary>
/// One crawled page with its links. Declared outside MainForm because MainForm already has a
/// field named LinkInfo.
/// </summary>
public class LinkInfo
{
    public string url = "";
    public string title = "";
    public DateTime date = DateTime.MinValue;
    public MainForm.PageState state = MainForm.PageState.Ready;
    public bool touched;
    public bool index = true;
    public bool follow = true;
    public bool redirected;
    public MainForm.PageType pageType = MainForm.PageType.Article;
    public List<MainForm.LinkPack> linkList = new List<MainForm.LinkPack>();
    public MainForm.LinkPack canonical = new MainForm.LinkPack();
    public List<MainForm.LinkPack> canonicalList = new List<MainForm.LinkPack>();
    public MainForm.PageOptions option;
}
