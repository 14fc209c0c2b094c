/*
 * Draws a small two-part light-coloured insertion marker over a LeftTopTabItem and moves it around
 * the element through an offset transform. Setting Top, Left, ReachRightLast, ReachLeftFirst or
 * tOpacity stores the value and calls UpdatePosition, which puts this adorner into the stored
 * layer if it is not there yet and asks the layer to re-lay it out. GetDesiredTransform then adds
 * the Left/Top offset on top of the element's own position. Detach releases mouse capture and
 * takes the marker out of the layer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Interface.LeftTopTab;

namespace SyleVia.Interface.LeftTopTab
{
    public class LeftTopTabInsertAdorner : Adorner
    {
        private UIElement _child;                     //装饰器的子元素
        private double _left;                         //显示的坐标位置
        private bool _reachRightLast;                 //是否到达最右位置
        private bool _reachLeftFirst;                 //是否到达最左位置
        private double _top;                          //TOP相对值 
        private double _opacity;                      //透明度             
        private StackPanel stp;
        private AdornerLayer _adornerLayer;           //管理和呈现装饰器
        private LeftTopTabItem _adornedElement;       //被装饰器装饰的元素
        private FrameworkElement layerParent;

        //定义装饰器的顶部位置
        public double Top {
            get { return _top; }
            set
            {
                _top = value;
                UpdatePosition();                    
            }
        }
        //定义装饰器的左位置
        public double Left {
            get { return _left; }
            set
            {
                _left = value;
                UpdatePosition();
            }
        }
        //判断是否到达最右位置，如果到达就设置装饰器Left
        public bool ReachRightLast
        {
            get { return _reachRightLast; }
            set
            {
                _reachRightLast = value;
                if (_reachRightLast)
                {
                    // This changes the stored value, so a later Left assignment discards the
                    // shift; each true assignment shifts again, e.g. Left 100 then ReachRightLast
                    // = true twice gives 92.
                    _left = _left - 4.0f;
                }
                UpdatePosition();
            }
        }
        //判断是否到达最左位置，如果到达就设置装饰器Left
        public bool ReachLeftFirst
        {
            get { return _reachLeftFirst; }
            set
            {
                _reachLeftFirst = value;
                if (_reachLeftFirst)
                {
                    // Mirror of the right edge case: Left 100 then ReachLeftFirst = true gives
                    // 104.
                    _left = _left + 4.0f;
                }
                UpdatePosition();
            }
        }
        //定义透明度
        public double tOpacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                _opacity = value;
                // Sets the adorner's own opacity as well, which multiplies with the panel's fixed
                // 0.4, so a value of 1 shows the marker at 0.4.
                Opacity = value;
                UpdatePosition();
            }
        }
        //构造函数
        public LeftTopTabInsertAdorner(LeftTopTabItem adornedElement, double opacity,
            AdornerLayer layer, FrameworkElement layerParent) : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;
            this.layerParent = layerParent;
            stp = new StackPanel();
            stp.Orientation = Orientation.Horizontal;
            Border border = new Border();
            Border border1 = new Border();
            // Both borders take the element's current rendered height minus 4, so the marker is
            // sized from the element as it stands when the adorner is created.
            border.Height = adornedElement.RenderSize.Height - 4;
            border1.Height = adornedElement.RenderSize.Height - 4;
            border1.Width = 4;
            border.Width = 5;
            border.CornerRadius = new CornerRadius(1, 6, 0, 1);
            border1.CornerRadius = new CornerRadius(6, 1, 1, 0);
            BrushConverter converter = new BrushConverter();
            SolidColorBrush brush = (SolidColorBrush)converter.ConvertFromString("#E8FDF9");
            brush.Freeze();
            border1.Background = brush;
            border.Background = brush;
            stp.Children.Add(border);
            stp.Children.Add(border1);
            stp.Opacity = 0.4;
            // Starts almost invisible, at 0.4 × 0.01 = 0.004 in total, until tOpacity is assigned.
            Opacity = 0.01;
            _child = stp;
            // Registers the panel as this adorner's only visual child, so it is measured, arranged
            // and drawn.
            AddVisualChild(_child);
        }
        /// <summary>
        /// 更新装饰器的位置
        /// </summary>
        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                // GetAdorners returns null when the element has no adorners, which the else branch
                // handles by adding this one.
                Adorner[] adorners = _adornerLayer.GetAdorners(_adornedElement);
                if (adorners != null)
                {
                    var has_t = false;
                    // Checks by reference so the same instance is never added to the layer twice
                    // on repeated property sets.
                    foreach (var item in adorners)
                    {
                        if (item != null && item == this)
                        {
                            has_t = true;
                        }
                    }
                    if (!has_t)
                    {
                        _adornerLayer.Add(this);
                    }                  
                }
                else
                {
                    _adornerLayer.Add(this);
                }
                AdornerLayer geet = null;
                try
                {
                    // Update is called only when the element still resolves to an adorner layer;
                    // any exception here just skips the update.
                    geet = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch (Exception)
                {
                }
                if (geet != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }              
            }
        }
        //装饰器测量
        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            // The adorner takes the panel's desired size, 5 + 4 = 9 wide and the element's height
            // minus 4 tall.
            return _child.DesiredSize;
        }
        //装饰元素的排列布局
        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }
        //检索索引指定位置的可视子元素
        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because VisualChildrenCount reports exactly one child.
            return _child;
        }
        //可视子元素的个数
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // Added after the base transform, so Left/Top are offsets from the element's top-left,
            // e.g. Left 30, Top 0 draws the marker 30 units to its right.
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }
        /// <summary>
        /// 分离装饰器
        /// </summary>
        public void Detach()
        {
            // Clears mouse capture from whatever element holds it before the marker is removed.
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }
}
