/*
 * Lays out a flow-chart link between its origin and destination nodes as a chain of horizontal and
 * vertical segments that steps around nodes whose ViewType property is "OBJECT". Route checks the
 * link and hands it to StartRoute, which runs two or four searches, each leaving the origin from a
 * different side chosen by CreateStart. Each search is a step-by-step walk in SearchRoute that
 * turns, backtracks or snaps as it hits things, and a successful path is shortened by
 * SimplifyRoute. The path with the fewest segments is written into the link. All searches share
 * the instance fields for the current segment, segment list and node geometry, so one instance
 * routes one link at a time; handlers registered through AddRoutingHandler can watch each move and
 * cancel the search.
 */
using Lassalle.Flow;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

/// <summary>
/// リンクを障害物を避けて直角の経路で配線するクラス
/// </summary>
public sealed partial class LinkRouter
{
    /// <summary>
    /// Default step length: each MovePoint call moves the current position by this many units times
    /// its count, unless SetSegmentSpacing replaces it.
    /// </summary>
    private const float CELL_WIDTH       = 8.0f;
    /// <summary>
    /// Default side of the square hit-test box around the current position; half of it is also the
    /// minimum coordinate ClampPosition allows.
    /// </summary>
    private const float DEFAULT_CELL_SIZE = 16.0f;

    /// <summary>
    /// Taken from the link in StartRoute; FindHitNode and SimplifyRoute scan its items for obstacle
    /// nodes.
    /// </summary>
    private AddFlow        _flow                = null;
    /// <summary>
    /// Segment list of the search in progress; StartRoute points it at each candidate list in turn
    /// and finally at the chosen one.
    /// </summary>
    private ArrayList      _curPointArrayList   = null;
    /// <summary>
    /// Last segment of the current list; its end is the walker's current position.
    /// </summary>
    private RouteSegment   _curPoint            = null;
    /// <summary>
    /// Number (1–4) of the search being run; CreateStart(int) picks the start side from it and
    /// MakeFirstTurn picks the turn side from it.
    /// </summary>
    private int            _connectSeries       = 0;
    /// <summary>
    /// Latched when a routing handler cancels; SearchRoute stops at the top of its next step, and
    /// both CreateStart overloads clear it before a new search.
    /// </summary>
    private bool           _isCancel            = false;
    private RoutingEventHandler _lineAdjustedEventHandler = null;
    /// <summary>
    /// When false, MoveTo raises no routing events, so handlers can neither observe nor cancel a
    /// search.
    /// </summary>
    private bool           _showSchedule        = false;
    private RectangleF     _orgBounds           = RectangleF.Empty;
    private RectangleF     _dstBounds           = RectangleF.Empty;
    private PointF         _orgCenter           = PointF.Empty;
    private PointF         _dstCenter           = PointF.Empty;
    /// <summary>
    /// Position before the latest move; IsMovingAway compares distances from this point and from
    /// the current one.
    /// </summary>
    private PointF         _beforePoint         = PointF.Empty;
    /// <summary>
    /// Step limit for one search; if the destination is not hit within this many iterations, that
    /// search counts as failed.
    /// </summary>
    private int            _maxPointNum         = 4000;
    private float          _cellWidth           = CELL_WIDTH;
    private float          _gridSize            = DEFAULT_CELL_SIZE;
    /// <summary>
    /// Starts as Rectangle through the constructor; it decides how many searches run, their start
    /// sides and which first directions are rejected.
    /// </summary>
    private RouteMode      _connectionType;

    /// <summary>
    /// トレース線の種別に設定
    /// </summary>
    public LinkRouter()
    {
        SetRouteMode(RouteMode.Rectangle);
    }

    /// <summary>
    /// 経路の現在地が移動する時に呼ばれるハンドラを追加
    /// </summary>
    /// <param name="value"></param>
    public void AddRoutingHandler(RoutingEventHandler value)
    {
        // Adds a handler without a lock. The sequence combines the handler into a new delegate and
        // swaps it in only if the field still holds the delegate it read; otherwise it retries
        // with the newer value.
        RoutingEventHandler oldHandler;
        RoutingEventHandler newHandler;
        RoutingEventHandler multiCastHandler;

        multiCastHandler = _lineAdjustedEventHandler;

        do
        {
            oldHandler = multiCastHandler;
            newHandler = (RoutingEventHandler)System.Delegate.Combine(oldHandler, value);
            multiCastHandler = System.Threading.Interlocked.CompareExchange<RoutingEventHandler>(ref _lineAdjustedEventHandler, newHandler, oldHandler);
        } while (multiCastHandler != oldHandler);
    }

    /// <summary>
    /// 経路の現在地が移動する時に呼ばれるハンドラを削除
    /// </summary>
    /// <param name="value"></param>
    public void RemoveRoutingHandler(RoutingEventHandler value)
    {
        // Same compare-and-swap retry loop as AddRoutingHandler, using Delegate.Remove to drop the
        // handler from the chain.
        RoutingEventHandler oldHandler;
        RoutingEventHandler newHandler;
        RoutingEventHandler multiCastHandler;

        multiCastHandler = _lineAdjustedEventHandler;

        do
        {
            oldHandler = multiCastHandler;
            newHandler = (RoutingEventHandler)System.Delegate.Remove(oldHandler, value);
            multiCastHandler = System.Threading.Interlocked.CompareExchange<RoutingEventHandler>(ref _lineAdjustedEventHandler, newHandler, oldHandler);
        } while (multiCastHandler != oldHandler);
    }
    protected void OnRouting(RoutingEventArgs e)
    {
        if (_lineAdjustedEventHandler != null)
        {
            _lineAdjustedEventHandler(this, e);
        }
    }

    /// <summary>
    /// 移動の通知を行うかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsRoutingEnabled()
    {
        return _showSchedule;
    }

    /// <summary>
    /// 移動の通知の開閉
    /// </summary>
    /// <returns></returns>
    public void SetRoutingEnabled(bool show)
    {
        _showSchedule = show;
    }

    /// <summary>
    /// 设定最小调整部位的幅度
    /// 如果小于或等于0就不变
    /// </summary>
    /// <param name="value"></param>
    public void SetSegmentSpacing(float value)
    {
        if (value > 0) _cellWidth = value;
    }

    /// <summary>
    /// 获取最小调整部位的幅度
    /// </summary>
    /// <returns></returns>
    public float GetSegmentSpacing()
    {
        return _cellWidth;
    }

    /// <summary>
    /// 障碍物尺寸的设定
    /// 如果小于或等于0就不变
    /// </summary>
    /// <param name="value"></param>
    public void SetHitSize(float value)
    {
        if (value > 0) _gridSize = value;
    }

    /// <summary>
    /// 获取障碍物尺寸
    /// </summary>
    /// <returns></returns>
    public float GetHitSize()
    {
        return _gridSize;
    }

    /// <summary>
    /// 连接类型
    /// </summary>
    public RouteMode GetRouteMode()
    {
        return _connectionType;
    }

    /// <summary>
    /// 连接类型
    /// </summary>
    public void SetRouteMode(RouteMode value)
    {
        _connectionType = value;
    }

    /// <summary>
    /// 現在地を移動し、必要なら通知する
    /// </summary>
    /// <param name="point"></param>
    internal void MoveTo(PointF point)
    {
        // The old end is saved first because IsMovingAway needs the position before this move once
        // the segment end has been overwritten.
        _beforePoint = _curPoint.GetEnd();
        _curPoint.SetEnd(point);
        if (IsRoutingEnabled())
        {
            RoutingEventArgs e = new RoutingEventArgs(_curPoint.GetEnd());
            OnRouting(e);
            // A handler cancels by setting Cancel on the args; the flag is latched in _isCancel,
            // not acted on here, so the current step finishes first.
            if (e.GetCancelArgs().Cancel)
            {
                _isCancel = true;
            }
        }
    }

    /// <summary>
    /// 現在地を返す
    /// </summary>
    /// <returns></returns>
    internal PointF GetCurrentPoint()
    {
        return _curPoint.GetEnd();
    }

    /// <summary>
    /// 調整線調整開始
    /// </summary>
    /// <param name="link"></param>
    public void Route(Link link)
    {
        // Links that start and end on the same node are not routed.
        if (link.Org == link.Dst) return;

        // Only links whose LineStyle is the enum's default value are routed; every other style
        // keeps its points.
        if (link.LineStyle != default(LineStyle)) return;

        // Both ends must be adjustable, since the route sets the first and last points itself.
        if (!link.IsAdjustOrg || !link.IsAdjustDst) return;

        StartRoute(link);
    }
    /// <summary>
    /// 調整線調整開始
    /// </summary>
    /// <param name="link"></param>
    private void StartRoute(Link link)
    {
        // The jump size is zeroed while the points are rewritten and restored at the end of
        // StartRoute; every path through this method reaches that restore.
        float jumpSize = link.JumpSize;
        link.JumpSize = 0.0f;

        _flow = link.AddFlow;

        _orgBounds = link.Org.Bounds;
        _dstBounds = link.Dst.Bounds;

        // The centers steer every turn and alignment check; the bounds give the start edges and
        // the snap edges.
        _orgCenter = GetCenter(_orgBounds);
        _dstCenter = GetCenter(_dstBounds);

        _beforePoint = PointF.Empty;

        // Radar-chart modes always leave from a fixed side, so only two runs are made; they differ
        // only in which way MakeFirstTurn turns when the route starts moving away.
        if (IsRadarChartMode())
        {
            ArrayList pointArrayList1 = new ArrayList();
            ArrayList pointArrayList2 = new ArrayList();

            bool ok = false;
            // Series 1 and 2 start identically on the mode's fixed side and differ only in which
            // side MakeFirstTurn turns to.
            _connectSeries = 1;
            _curPointArrayList = pointArrayList1;
            CreateStart();
            ok = SearchRoute(link);
            if (ok)
            {
                SimplifyRoute();
            }

            _connectSeries = 2;
            _curPointArrayList = pointArrayList2;
            CreateStart();
            bool ok2 = SearchRoute(link);
            if (ok2)
            {
                SimplifyRoute();
            }

            _curPointArrayList = null;

            // Picks the successful list with the fewest segments, preferring the earlier series on
            // a tie; for example, with list 1 at 5 segments and list 2 at 3, list 2 is used.
            if (ok == true)
            {
                _curPointArrayList = pointArrayList1;
            }
            if (ok2 == true)
            {
                if (_curPointArrayList == null || _curPointArrayList != null && _curPointArrayList.Count > pointArrayList2.Count)
                {
                    _curPointArrayList = pointArrayList2;
                }
            }

            // If no search succeeded, the link's existing points are left untouched.
            if (_curPointArrayList != null && _curPointArrayList.Count > 0)
            {
                SetLinkPoints(link, _curPointArrayList);
            }

            // Clearing is safe once SetLinkPoints has run, because the link was given PointF
            // values, which are structs.
            pointArrayList1.Clear();
            pointArrayList2.Clear();
        }
        else
        {
            ArrayList pointArrayList1 = new ArrayList();
            ArrayList pointArrayList2 = new ArrayList();
            ArrayList pointArrayList3 = new ArrayList();
            ArrayList pointArrayList4 = new ArrayList();

            bool ok = false;
            bool ok2 = false;
            bool ok3 = false;
            bool ok4 = false;

            _connectSeries = 1;
            _curPointArrayList = pointArrayList1;
            // A search whose start direction is rejected by IsDirectionAllowed is skipped and its
            // ok flag stays false, so its one-segment list is never chosen.
            CreateStart(_connectSeries);
            if (IsDirectionAllowed())
            {
                ok = SearchRoute(link);
                if (ok)
                {
                    SimplifyRoute();
                }
            }

            _connectSeries = 2;
            _curPointArrayList = pointArrayList2;
            CreateStart(_connectSeries);
            if (IsDirectionAllowed())
            {
                ok2 = SearchRoute(link);
                if (ok2)
                {
                    SimplifyRoute();
                }
            }

            // Only these three modes try series 3 and 4, the two sides facing away from the
            // destination; the other non-radar modes try two sides only.
            if (GetRouteMode() == RouteMode.Rectangle || GetRouteMode() == RouteMode.VerticalRoundedCorners || GetRouteMode() == RouteMode.HorizontalRoundedCorners)
            {
                _connectSeries = 3;
                _curPointArrayList = pointArrayList3;
                CreateStart(_connectSeries);
                if (IsDirectionAllowed())
                {
                    ok3 = SearchRoute(link);
                    if (ok3)
                    {
                        SimplifyRoute();
                    }
                }

                _connectSeries = 4;
                _curPointArrayList = pointArrayList4;
                CreateStart(_connectSeries);
                if (IsDirectionAllowed())
                {
                    ok4 = SearchRoute(link);
                    if (ok4)
                    {
                        SimplifyRoute();
                    }
                }
            }

            _curPointArrayList = null;

            // Same fewest-segments choice as the radar branch, extended to four candidates in
            // series order; a later list wins only if strictly shorter.
            if (ok == true)
            {
                _curPointArrayList = pointArrayList1;
            }
            if (ok2 == true)
            {
                if (_curPointArrayList == null || _curPointArrayList != null && _curPointArrayList.Count > pointArrayList2.Count)
                {
                    _curPointArrayList = pointArrayList2;
                }
            }
            if (ok3 == true)
            {
                if (_curPointArrayList == null || _curPointArrayList != null && _curPointArrayList.Count > pointArrayList3.Count)
                {
                    _curPointArrayList = pointArrayList3;
                }
            }
            if (ok4 == true)
            {
                if (_curPointArrayList == null || _curPointArrayList != null && _curPointArrayList.Count > pointArrayList4.Count)
                {
                    _curPointArrayList = pointArrayList4;
                }
            }

            if (_curPointArrayList != null && _curPointArrayList.Count > 0)
            {
                SetLinkPoints(link, _curPointArrayList);
            }

            pointArrayList1.Clear();
            pointArrayList2.Clear();
            pointArrayList3.Clear();
            pointArrayList4.Clear();
        }

        link.JumpSize = jumpSize;
    }

    /// <summary>
    /// 出発する辺が固定された連接かどうか
    /// </summary>
    /// <returns></returns>
    private bool IsRadarChartMode()
    {
        // The four radar-chart modes are the ones whose start side is fixed by the mode rather
        // than by where the destination lies.
        return _connectionType == RouteMode.LeftwardPublicRadarChats || _connectionType == RouteMode.UpwardPublicRadarChats
                                                     || _connectionType == RouteMode.RightwardPublicRadarChats || _connectionType == RouteMode.DownwardPublicRadarChats;
    }

    /// <summary>
    /// 現在の方向が連接の種別で許されるかどうか
    /// </summary>
    /// <returns></returns>
    private bool IsDirectionAllowed()
    {
        // Per the checks below, the vertical modes reject a vertical first segment and the
        // horizontal modes reject a horizontal one; Rectangle and the radar modes reject neither.
        if (_curPoint.IsVertical())
        {
            if (_connectionType == RouteMode.VerticalRightAngled || _connectionType == RouteMode.VerticalRoundedCorners)
            {
                return false;
            }
        }
        if (_curPoint.IsHorizontal())
        {
            if (_connectionType == RouteMode.HorizontalRightAngled || _connectionType == RouteMode.HorizontalRoundedCorners)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 求めた経路をリンクに設定
    /// </summary>
    /// <param name="link"></param>
    /// <param name="pt"></param>
    private void SetLinkPoints(Link link, ArrayList pt)
    {
        // The first point becomes the route's start and each later segment's start is added as a
        // bend. The last point is then overwritten with the final segment's end, which
        // SnapToDestination placed on the destination's edge.
        link.ClearPoints();
        link.SetPoint(((RouteSegment)pt[0]).GetStart(), 0);
        for (int i = 1; i < pt.Count; i++)
        {
            link.AddPoint(((RouteSegment)pt[i]).GetStart());
        }
        link.SetPoint(((RouteSegment)pt[pt.Count - 1]).GetEnd(), link.Points.Count - 1);
    }

    /// <summary>
    /// 障害物を避けながら目的地までの経路を探す
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    private bool SearchRoute(Link link)
    {
        bool ok = false;

        // Each iteration moves one step and then reacts to what it finds: a negative coordinate, a
        // node, alignment with the destination, or moving away from it.
        for (int i = 0; i < _maxPointNum; i++)
        {
            // 中止指示のチェック
            if (_isCancel)
            {
                break;
            }

            // 一歩進む
            MovePoint(1);

            // Negative coordinates are pulled back to half the hit size and the segment is
            // abandoned as if it had struck an obstacle.
            if (IsOutOfArea())
            {
                // 在所の異常検出
                ClampPosition();
                Backtrack();
                continue;
            }

            // 現在地にあるオブジェクトのチェック
            Node node = FindHitNode();
            if (node != null)
            {
                // Reaching any part of the destination's bounds, within the hit box, ends the
                // search successfully.
                if (node == link.Dst)
                {
                    // 目的地を検出
                    SnapToDestination(link);
                    ok = true;
                    break;
                }
                // While the list has at most two segments, touching the origin node is ignored,
                // because the walk starts on its edge; later contact with it counts as an
                // obstacle.
                if (node != link.Org || this._curPointArrayList.Count > 2)
                {
                    // 障害物検出
                    Backtrack();
                }
            }
            else if (IsNearDestinationX() && _curPoint.IsHorizontal() || IsNearDestinationY() && _curPoint.IsVertical())
            {
                // 目的地の正面に到達
                TurnTowardDestination();
            }
            else if (IsMovingAway())
            {
                // 目的地から遠ざかっている
                MovePoint(1);
                // In radar mode the first turn follows the series, not the destination, so the two
                // radar searches explore opposite sides.
                if (IsRadarChartMode() && _curPointArrayList.Count == 1)
                {
                    MakeFirstTurn(_connectSeries);
                }
                else
                {
                    TurnTowardDestination();
                }
            }
        }
        return ok;
    }

    /// <summary>
    /// 障害物チェックを行う
    /// </summary>
    /// <returns></returns>
    private Node FindHitNode()
    {
        // The hit box is a _gridSize square centered on the position; with size 16 at (100, 50) it
        // is (92, 42, 16, 16).
        RectangleF ptrect = new RectangleF(GetCurrentPoint().X - _gridSize / 2,
                                           GetCurrentPoint().Y - _gridSize / 2,
                                           _gridSize,
                                           _gridSize);
        Node[] nodes = _flow.Items.OfType<Node>().ToArray();
        // Returns the first intersecting "OBJECT" node in item order, so where two nodes overlap
        // the box, the one listed earlier is reported.
        foreach (Node node in nodes)
        {
            if ((string)node.Properties["ViewType"].Value == "OBJECT")
            {
                if (node.Bounds.IntersectsWith(ptrect))
                {
                    return node;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// ポイント さかのぼ
    /// </summary>
    private void Backtrack()
    {
        // The blocked segment is marked so it is never resumed. If the previous segment is still
        // usable, the walk drops the current one and continues from the previous end.
        _curPoint.SetDeadEnd(true);
        if (!IsFirstSegment() && !((RouteSegment)_curPointArrayList[_curPointArrayList.Count - 2]).IsDeadEnd())
        {
            // 前の区間に戻る
            _curPointArrayList.RemoveAt(_curPointArrayList.Count - 1);
            _curPoint = (RouteSegment)_curPointArrayList[_curPointArrayList.Count - 1];
        }
        else
        {
            // 少し後方に戻って曲がる
            MovePoint(-1);
            if (_curPoint.ContainsPoint(GetCurrentPoint()))
            {
                MovePoint(-1);
            }
            TurnTowardDestination();
        }
    }

    /// <summary>
    /// 現在地を更新
    /// </summary>
    /// <param name="count"></param>
    private void MovePoint(int count)
    {
        PointF cPoint = GetCurrentPoint();
        _beforePoint = cPoint;

        // A negative count steps backwards. Per the cases below, UpToDown lowers Y and DownToUp
        // raises it; with spacing 8, moving LeftToRight from (40, 20) gives (48, 20) for count 1
        // and (32, 20) for count -1.
        float size = count * _cellWidth;

        switch (_curPoint.GetDirection())
        {
            case Direction.UpToDown:
                cPoint.Y -= size;
                break;
            case Direction.LeftToRight:
                cPoint.X += size;
                break;
            case Direction.DownToUp:
                cPoint.Y += size;
                break;
            case Direction.RightToLeft:
                cPoint.X -= size;
                break;
        }
        MoveTo(cPoint);
    }

    /// <summary>
    /// 目的地の特殊設定
    /// </summary>
    /// <param name="link"></param>
    private void SnapToDestination(Link link)
    {
        PointF cPoint = GetCurrentPoint();

        // Replaces the moving coordinate with the destination edge being approached, so the route
        // ends on the border rather than a partial step inside it. LeftToRight stops at Left and
        // UpToDown, which lowers Y, stops at Bottom.
        switch (_curPoint.GetDirection())
        {
            case Direction.UpToDown:
                cPoint.Y = _dstBounds.Bottom;
                break;
            case Direction.LeftToRight:
                cPoint.X = _dstBounds.Left;
                break;
            case Direction.DownToUp:
                cPoint.Y = _dstBounds.Top;
                break;
            case Direction.RightToLeft:
                cPoint.X = _dstBounds.Right;
                break;
        }
        MoveTo(cPoint);
        _curPoint.SetEnd(GetCurrentPoint());
    }

    /// <summary>
    /// 目的地の方向へ曲がる区間を追加
    /// </summary>
    private void TurnTowardDestination()
    {
        // The new direction is perpendicular to the current one and points at the destination
        // center. From (200, 50) moving vertically with the center at X = 120, the new direction
        // is RightToLeft; a tie gives LeftToRight or DownToUp.
        Direction nextDirection = _curPoint.IsVertical()
            ? (GetCurrentPoint().X > _dstCenter.X ? Direction.RightToLeft : Direction.LeftToRight)
            : (GetCurrentPoint().Y > _dstCenter.Y ? Direction.UpToDown : Direction.DownToUp);
        // The new segment starts and ends at the current position, and the next MovePoint
        // lengthens it.
        _curPoint = new RouteSegment(GetCurrentPoint(), nextDirection);
        _curPointArrayList.Add(_curPoint);
    }

    /// <summary>
    /// 曲がる区間を追加
    /// ファーストステージ
    /// </summary>
    /// <param name="series">目的地に対して上下 or 左右の指定</param>
    private void MakeFirstTurn(int series)
    {
        // Unlike TurnTowardDestination, the turn side is fixed by the series number, so the two radar-chart
        // runs explore opposite sides.
        Direction nextDirection = _curPoint.IsVertical()
            ? (series == 1 ? Direction.RightToLeft : Direction.LeftToRight)
            : (series == 1 ? Direction.UpToDown : Direction.DownToUp);
        _curPoint = new RouteSegment(GetCurrentPoint(), nextDirection);
        _curPointArrayList.Add(_curPoint);
    }

    /// <summary>
    /// 障害物検出開始
    /// </summary>
    private void CreateStart()
    {
        // Radar start: the midpoint of the mode's fixed side, moving straight out of that side; a
        // new search also clears any previous cancel.
        _isCancel = false;
        PointF srt = PointF.Empty;
        Direction dir = Direction.UpToDown;
        switch (GetRouteMode())
        {
            case RouteMode.LeftwardPublicRadarChats:
                srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                dir = Direction.RightToLeft;
                break;
            case RouteMode.UpwardPublicRadarChats:
                srt = new PointF(_orgCenter.X, _orgBounds.Top);
                dir = Direction.UpToDown;
                break;
            case RouteMode.RightwardPublicRadarChats:
                srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                dir = Direction.LeftToRight;
                break;
            case RouteMode.DownwardPublicRadarChats:
                srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                dir = Direction.DownToUp;
                break;
        }

        _curPoint = new RouteSegment(srt, dir);
        _curPointArrayList.Add(_curPoint);
    }

    /// <summary>
    /// 障害物検出開始
    /// ファーストステージ
    /// </summary>
    /// <param name="series">目的地に対して上下 or 左右の指定</param>
    private void CreateStart(int series)
    {
        _isCancel = false;
        Direction dir = Direction.UpToDown;
        PointF srt = PointF.Empty;

        // With dx and dy from origin center to destination center, dx+dy and dx−dy split the plane
        // along the diagonals. This first case is dx+dy <= 0 and dx−dy > 0, so the destination
        // lies mostly toward negative Y. For origin (100, 100) and destination (120, 20): dx = 20
        // and dy = -80, giving -60 and 100. Series 1 then leaves the Top, series 2 the right side
        // facing the destination, series 3 the opposite side and series 4 the Bottom.
        if (_dstCenter.X - _orgCenter.X + (_dstCenter.Y - _orgCenter.Y) <= 0
         && _dstCenter.X - _orgCenter.X - (_dstCenter.Y - _orgCenter.Y) > 0)
        {
            switch (series)
            {
                case 1:
                    srt = new PointF(_orgCenter.X, _orgBounds.Top);
                    dir = Direction.UpToDown;
                    break;
                case 2:
                    if (_dstCenter.X > _orgCenter.X)
                    {
                        srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                        dir = Direction.LeftToRight;
                    }
                    else
                    {
                        srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                        dir = Direction.RightToLeft;
                    }
                    break;
                case 3:
                    if (_dstCenter.X > _orgCenter.X)
                    {
                        srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                        dir = Direction.RightToLeft;
                    }
                    else
                    {
                        srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                        dir = Direction.LeftToRight;
                    }
                    break;
                case 4:
                    srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                    dir = Direction.DownToUp;
                    break;
            }
        }
        else if (_dstCenter.X - _orgCenter.X + (_dstCenter.Y - _orgCenter.Y) > 0
         && _dstCenter.X - _orgCenter.X - (_dstCenter.Y - _orgCenter.Y) > 0)
        {
            switch (series)
            {
                case 1:
                    srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                    dir = Direction.LeftToRight;
                    break;
                case 2:
                    if (_dstCenter.Y < _orgCenter.Y)
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Top);
                        dir = Direction.UpToDown;
                    }
                    else
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                        dir = Direction.DownToUp;
                    }
                    break;
                case 3:
                    if (_dstCenter.Y < _orgCenter.Y)
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                        dir = Direction.DownToUp;
                    }
                    else
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Top);
                        dir = Direction.UpToDown;
                    }
                    break;
                case 4:
                    srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                    dir = Direction.RightToLeft;
                    break;
            }
        }
        else if (_dstCenter.X - _orgCenter.X + (_dstCenter.Y - _orgCenter.Y) > 0
          && _dstCenter.X - _orgCenter.X - (_dstCenter.Y - _orgCenter.Y) <= 0)
        {
            switch (series)
            {
                case 1:
                    srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                    dir = Direction.DownToUp;
                    break;
                case 2:
                    if (_dstCenter.X < _orgCenter.X)
                    {
                        srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                        dir = Direction.RightToLeft;
                    }
                    else
                    {
                        srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                        dir = Direction.LeftToRight;
                    }
                    break;
                case 3:
                    if (_dstCenter.X < _orgCenter.X)
                    {
                        srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                        dir = Direction.LeftToRight;
                    }
                    else
                    {
                        srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                        dir = Direction.RightToLeft;
                    }
                    break;
                case 4:
                    srt = new PointF(_orgCenter.X, _orgBounds.Top);
                    dir = Direction.UpToDown;
                    break;
            }
        }
        else if (_dstCenter.X - _orgCenter.X + (_dstCenter.Y - _orgCenter.Y) <= 0
          && _dstCenter.X - _orgCenter.X - (_dstCenter.Y - _orgCenter.Y) <= 0)
        {
            switch (series)
            {
                case 1:
                    srt = new PointF(_orgBounds.Left, _orgCenter.Y);
                    dir = Direction.RightToLeft;
                    break;
                case 2:
                    if (_dstCenter.Y < _orgCenter.Y)
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Top);
                        dir = Direction.UpToDown;
                    }
                    else
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                        dir = Direction.DownToUp;
                    }
                    break;
                case 3:
                    if (_dstCenter.Y < _orgCenter.Y)
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Bottom);
                        dir = Direction.DownToUp;
                    }
                    else
                    {
                        srt = new PointF(_orgCenter.X, _orgBounds.Top);
                        dir = Direction.UpToDown;
                    }
                    break;
                case 4:
                    srt = new PointF(_orgBounds.Right, _orgCenter.Y);
                    dir = Direction.LeftToRight;
                    break;
            }
        }

        // Any series outside 1–4 keeps the default, an UpToDown segment at the origin point (0,
        // 0).
        _curPoint = new RouteSegment(srt, dir);
        _curPointArrayList.Add(_curPoint);
    }


    /// <summary>
    /// 道障害物検出終了（経路の簡略化）
    /// </summary>
    private void SimplifyRoute()
    {
        // With fewer than four segments there is no segment i+3 to join, so both passes below are
        // skipped.
        if (_curPointArrayList.Count < 4)
        {
            return;
        }

        bool refind;
        do
        {
            refind = false;
            // First pass: segments i and i+3 are joined where they cross, with p3 on p1's line at
            // p4's start coordinate. If p3 lies strictly inside both, the loop between them is cut
            // out and the scan restarts, because removals shift the indexes.
            for (int i = 0; i < _curPointArrayList.Count - 3; i++)
            {
                RouteSegment p1 = (RouteSegment)_curPointArrayList[i];
                RouteSegment p4 = (RouteSegment)_curPointArrayList[i + 3];
                PointF p3 = PointF.Empty;
                if (p1.IsHorizontal())
                {
                    // For a horizontal p1 starting at (10, 40) and p4 starting at (60, 0), the
                    // crossing candidate is (60, 40).
                    p3 = new PointF(p4.GetStart().X, p1.GetStart().Y);
                }
                else if (p1.IsVertical())
                {
                    p3 = new PointF(p1.GetStart().X, p4.GetStart().Y);
                }
                if (p1.StrictlyContainsPoint(p3) && p4.StrictlyContainsPoint(p3))
                {
                    refind = true;
                    p1.SetEnd(p3);
                    p4.SetStart(p3);
                    _curPointArrayList.RemoveAt(i + 2);
                    _curPointArrayList.RemoveAt(i + 1);
                    break;
                }
            }
        } while (refind);

        bool refind2;
        do
        {
            refind2 = false;
            // Second pass: segment i+2 doubles back toward p0's start while segment i+3 heads away
            // again. If no obstacle node touches the rectangle spanned by the ends of p0 and p2,
            // the detour is replaced by extending p0 straight to p3's start line.
            for (int i = 0; i < _curPointArrayList.Count - 3; i++)
            {
                RouteSegment p0 = (RouteSegment)_curPointArrayList[i];
                RouteSegment p2 = (RouteSegment)_curPointArrayList[i + 2];
                RouteSegment p3 = (RouteSegment)_curPointArrayList[i + 3];
                if (GetDistance(p2.GetEnd(), p0.GetStart()) <= GetDistance(p2.GetStart(), p0.GetStart()) &&
                    GetDistance(p3.GetEnd(), p0.GetStart()) >= GetDistance(p3.GetStart(), p0.GetStart()))
                {
                    RectangleF rect = new RectangleF(Math.Min(p0.GetEnd().X, p2.GetEnd().X),
                                      Math.Min(p0.GetEnd().Y, p2.GetEnd().Y),
                                      Math.Abs(p2.GetEnd().X - p0.GetEnd().X),
                                      Math.Abs(p2.GetEnd().Y - p0.GetEnd().Y));

                    // Only "OBJECT" nodes block the shortcut, the same rule FindHitNode uses
                    // during the walk.
                    Node[] nodes = _flow.Items.OfType<Node>().ToArray();

                    bool isCheck = false;
                    foreach (Node node in nodes)
                    {
                        if ((string)node.Properties["ViewType"].Value == "OBJECT")
                        {
                            if (node.Bounds.IntersectsWith(rect))
                            {
                                isCheck = true;
                                break;
                            }
                        }

                    }
                    if (!isCheck)
                    {
                        refind2 = true;
                        PointF p5 = PointF.Empty;
                        // p5 lies on p0's line at p3's start coordinate; p0 is cut at p5, p3 is
                        // started from p5 and the two segments between them are removed, then the
                        // scan restarts.
                        if (p0.IsHorizontal())
                        {
                            p5 = new PointF(p3.GetStart().X, p0.GetStart().Y);
                        }
                        else if (p0.IsVertical())
                        {
                            p5 = new PointF(p0.GetStart().X, p3.GetStart().Y);
                        }
                        p0.SetEnd(p5);
                        p3.SetStart(p5);
                        _curPointArrayList.RemoveAt(i + 2);
                        _curPointArrayList.RemoveAt(i + 1);
                        break;
                    }
                }
            }
        } while (refind2);
    }

    /// <summary>
    /// 目的地から遠ざかっているかどうか
    /// </summary>
    private bool IsMovingAway()
    {
        // Distance is Manhattan distance, matching the right-angled steps; see GetDistance.
        return GetDistance(GetCurrentPoint(), _dstCenter) > GetDistance(_beforePoint, _dstCenter);
    }

    /// <summary>
    /// 現在地の目的地からのX方向の範囲チェック
    /// </summary>
    /// <returns></returns>
    private bool IsNearDestinationX()
    {
        // The window is ±half a step and inclusive, so it is exactly one step wide; with spacing 8
        // and center X 100 it is 96–104, and a straight pass across it is not stepped over.
        if (GetCurrentPoint().X >= _dstCenter.X - _cellWidth / 2)
            if (GetCurrentPoint().X <= _dstCenter.X + _cellWidth / 2)
                return true;
        return false;
    }

    /// <summary>
    /// 現在地の目的地からのY方向の範囲チェック
    /// </summary>
    /// <returns></returns>
    private bool IsNearDestinationY()
    {
        if (GetCurrentPoint().Y >= _dstCenter.Y - _cellWidth / 2)
            if (GetCurrentPoint().Y <= _dstCenter.Y + _cellWidth / 2)
                return true;
        return false;
    }

    /// <summary>
    /// 異常の場所を検出
    /// </summary>
    /// <returns></returns>
    private bool IsOutOfArea()
    {
        // Only negative coordinates count as out of area; there is no upper bound, so runaway
        // searches end only at the step limit.
        return (GetCurrentPoint().X < 0 || GetCurrentPoint().Y < 0);
    }

    /// <summary>
    /// 現在地の補正
    /// </summary>
    private void ClampPosition()
    {
        PointF pt = GetCurrentPoint();
        // Each coordinate is raised to at least half the hit size, so the hit box stays in
        // positive space; with size 16, (-8, 30) becomes (8, 30).
        pt.X = Math.Max(_gridSize / 2, pt.X);
        pt.Y = Math.Max(_gridSize / 2, pt.Y);
        MoveTo(pt);
    }

    /// <summary>
    /// 最初の区間かどうか
    /// </summary>
    /// <returns></returns>
    private bool IsFirstSegment()
    {
        return _curPointArrayList.Count == 1;
    }

    /// <summary>
    /// 表示領域の中央位置を返します。
    /// </summary>
    /// <param name="rectangleF"></param>
    /// <returns></returns>
    private static PointF GetCenter(RectangleF rectangleF)
    {
        return new PointF(rectangleF.Left + rectangleF.Width / 2, rectangleF.Top + rectangleF.Height / 2);
    }

    /// <summary>
    /// 二つのポイント間の距離を求める
    /// </summary>
    /// <returns></returns>
    private static float GetDistance(PointF p1, PointF p2)
    {
        // Manhattan distance, for example (0, 0) to (3, 4) gives 7, matching routes made only of
        // horizontal and vertical steps.
        return Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y);
    }

    /// <summary>
    /// 経路の一区間を管理するクラス
    /// </summary>
    internal sealed class RouteSegment
    {
        /// <summary>
        /// Per the accessors, _before holds the segment start, _position its end (the walker's
        /// position for the last segment), and _directionFixed the dead-end flag set by Backtrack.
        /// </summary>
        private Direction _direction;
        private PointF _before;
        private PointF _position;
        private bool _directionFixed;

        internal RouteSegment(PointF position, Direction direction)
        {
            // A new segment has zero length; the walk grows it by moving its end.
            SetStart(position);
            this.SetEnd(position);
            this.SetDirection(direction);
            this.SetDeadEnd(false);
        }

        /// <summary>
        /// Inclusive test: the point must lie between start and end on the moving axis and share
        /// the start's fixed coordinate exactly; Backtrack uses it to decide whether to step back a
        /// second cell.
        /// </summary>
        internal bool ContainsPoint(PointF position)
        {
            if (IsHorizontal())
            {
                if (position.X >= Math.Min(GetStart().X, GetEnd().X))
                {
                    if (position.X <= Math.Max(GetStart().X, GetEnd().X))
                    {
                        return position.Y == GetStart().Y;
                    }
                }
                return false;
            }
            else
            {
                if (position.Y >= Math.Min(GetStart().Y, GetEnd().Y))
                {
                    if (position.Y <= Math.Max(GetStart().Y, GetEnd().Y))
                    {
                        return position.X == GetStart().X;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Endpoints are excluded, so segments that only touch at a corner are not treated as
        /// crossing in SimplifyRoute.
        /// </summary>
        internal bool StrictlyContainsPoint(PointF position)
        {
            if (IsHorizontal())
            {
                if (position.X > Math.Min(GetStart().X, GetEnd().X))
                {
                    if (position.X < Math.Max(GetStart().X, GetEnd().X))
                    {
                        return position.Y == GetStart().Y;
                    }
                }
                return false;
            }
            else
            {
                if (position.Y > Math.Min(GetStart().Y, GetEnd().Y))
                {
                    if (position.Y < Math.Max(GetStart().Y, GetEnd().Y))
                    {
                        return position.X == GetStart().X;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 上下方向かどうか
        /// </summary>
        /// <returns></returns>
        internal bool IsVertical()
        {
            // For the four Direction values, exactly one of IsVertical and IsHorizontal is true.
            return GetDirection() == Direction.UpToDown || GetDirection() == Direction.DownToUp;
        }

        /// <summary>
        /// 左右方向かどうか
        /// </summary>
        /// <returns></returns>
        internal bool IsHorizontal()
        {
            return GetDirection() == Direction.LeftToRight || GetDirection() == Direction.RightToLeft;
        }

        internal Direction GetDirection()
        {
            return _direction;
        }

        internal void SetDirection(Direction value)
        {
            _direction = value;
        }

        internal PointF GetStart()
        {
            return _before;
        }

        internal void SetStart(PointF value)
        {
            _before = value;
        }

        internal PointF GetEnd()
        {
            return _position;
        }

        internal void SetEnd(PointF value)
        {
            _position = value;
        }

        internal bool IsDeadEnd()
        {
            return _directionFixed;
        }

        internal void SetDeadEnd(bool value)
        {
            _directionFixed = value;
        }
    }

    public delegate void RoutingEventHandler(object sender, RoutingEventArgs e);
}


/// <summary>
/// 経路の現在地の移動情報を持つクラス
/// </summary>
public sealed class RoutingEventArgs : System.EventArgs
{
    /// <summary>
    /// Each instance gets its own CancelEventArgs starting at false; a handler sets Cancel to true,
    /// and MoveTo reads it right after the event returns.
    /// </summary>
    private CancelEventArgs _cancel;
    private PointF _position;

    /// <summary>
    /// RoutingEventArgs のインスタンスと初期化する
    /// </summary>
    /// <param name="position"></param>
    public RoutingEventArgs(PointF position)
    {
        SetPoint(position);
        SetCancelArgs(new CancelEventArgs(false));
    }

    public CancelEventArgs GetCancelArgs()
    {
        return _cancel;
    }

    public void SetCancelArgs(CancelEventArgs value)
    {
        _cancel = value;
    }

    public PointF GetPoint()
    {
        return _position;
    }

    /// <summary>
    /// Internal, so handlers can read the reported position but cannot change it.
    /// </summary>
    internal void SetPoint(PointF value)
    {
        _position = value;
    }
}
