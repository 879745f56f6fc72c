using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Garbenix.Modules
{
    /// <summary>
    /// 화면(컨트롤) 공통 처리
    /// </summary>
    public static class ControlsUtil
    {
        /// <summary>
        /// 열려 있는 창 중 해당 타입의 창을 찾는다. 없으면 null
        /// </summary>
        public static Window GetExistWindow(Type _type)
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.GetType() == _type)
                    return window;
            }
            return null;
        }

        /// <summary>
        /// 버튼 클릭 이벤트 발생 (사용할 수 없는 버튼이면 아무것도 하지 않음)
        /// </summary>
        public static void PerformClick(Button _btn)
        {
            if (_btn == null || !_btn.IsEnabled) return;

            _btn.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// 메뉴 클릭 이벤트 발생 (사용할 수 없는 메뉴면 아무것도 하지 않음)
        /// </summary>
        public static void PerformClick(MenuItem _mnu)
        {
            if (_mnu == null || !_mnu.IsEnabled) return;

            _mnu.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }

        /// <summary>
        /// 창을 주 모니터의 작업 영역 가운데로 옮긴다.
        /// </summary>
        public static void CenterWindowOnPrimaryScreen(Window _win)
        {
            double width = _win.ActualWidth > 0 ? _win.ActualWidth : _win.Width;
            double height = _win.ActualHeight > 0 ? _win.ActualHeight : _win.Height;
            if (double.IsNaN(width) || double.IsNaN(height)) return;

            Rect area = SystemParameters.WorkArea;
            _win.WindowStartupLocation = WindowStartupLocation.Manual;
            _win.Left = area.Left + (area.Width - width) / 2;
            _win.Top = area.Top + (area.Height - height) / 2;
        }

        /// <summary>
        /// Tab(Shift+Tab은 역방향) 키로 포커스 이동. _isEnterMove가 true이면 Enter도 다음으로 이동.
        /// (PreviewKeyDown에서 호출)
        /// </summary>
        public static void MyMoveFocus(object sender, KeyEventArgs e, bool _isEnterMove)
        {
            UIElement ctl = sender as UIElement;
            if (ctl == null) return;

            FocusNavigationDirection direction;
            if (e.Key == Key.Tab)
            {
                direction = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift
                    ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next;
            }
            else if (_isEnterMove && e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                direction = FocusNavigationDirection.Next;
            }
            else
            {
                return;
            }

            ctl.MoveFocus(new TraversalRequest(direction));
            e.Handled = true;
        }

        /// <summary>
        /// 마우스로 클릭시 이동치 못하도록: 포커스가 없는 컨트롤을 클릭하면 포커스만 주고
        /// 클릭은 처리된 것으로 한다 (GotFocus에서 선택한 전체 선택이 유지됨).
        /// </summary>
        public static void PreviewMouseLeftButtonDownCommon(object sender, MouseButtonEventArgs e)
        {
            UIElement ctl = sender as UIElement;
            if (ctl == null) return;

            if (!ctl.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                ctl.Focus();
            }
        }

        /// <summary>
        /// 상위 Visual 트리에서 T 타입의 부모를 찾는다. 없으면 null
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject _child) where T : DependencyObject
        {
            DependencyObject parent = GetParent(_child);
            while (parent != null)
            {
                T found = parent as T;
                if (found != null) return found;

                parent = GetParent(parent);
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject _obj)
        {
            if (_obj == null) return null;
            if (_obj is Visual || _obj is System.Windows.Media.Media3D.Visual3D)
                return VisualTreeHelper.GetParent(_obj);
            return LogicalTreeHelper.GetParent(_obj);
        }

        /// <summary>
        /// 컨트롤에 등록된 해당 RoutedEvent의 처리기를 모두 제거한다. (1회성 Loaded 등)
        /// </summary>
        public static void RemoveRoutedEventHandlers(this UIElement _element, RoutedEvent _routedEvent)
        {
            // UIElement.EventHandlersStore는 공개되지 않아 리플렉션으로 읽는다.
            PropertyInfo storeProperty = typeof(UIElement).GetProperty("EventHandlersStore",
                BindingFlags.Instance | BindingFlags.NonPublic);
            object store = storeProperty?.GetValue(_element, null);
            if (store == null) return;

            MethodInfo getHandlers = store.GetType().GetMethod("GetRoutedEventHandlers",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            RoutedEventHandlerInfo[] handlers = getHandlers?.Invoke(store, new object[] { _routedEvent }) as RoutedEventHandlerInfo[];
            if (handlers == null) return;

            foreach (RoutedEventHandlerInfo info in handlers)
            {
                _element.RemoveHandler(_routedEvent, info.Handler);
            }
        }
    }
}
