/*
 * The MouseOverCommand attached property takes a command. Setting it on a UIElement hooks
 * MouseEnter and MouseLeave handlers. Both handlers run the same command, passing the routed event
 * args as the parameter. The command is read from the element each time an event fires, so
 * replacing it takes effect without rewiring.
 */
using System.Windows;
using System.Windows.Input;

namespace FENRIREL.Views.Controls {
  public static class MouseOverHelpers {
    #region Mouse Over Command

    public static readonly DependencyProperty MouseOverCommand = DependencyProperty.RegisterAttached("MouseOverCommand", typeof(ICommand), typeof(MouseOverHelpers), new PropertyMetadata(null, OnMouseOver));

    /// <summary>
    /// Targets that are not a UIElement are ignored, so the property has no effect on them.
    /// </summary>
    static void OnMouseOver(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
      UIElement uiElement = sender as UIElement;
      if (uiElement == null) {
        return;
      }

      // Handlers are removed before being added. Replacing one command with another therefore
      // leaves a single pair attached, and clearing the property detaches both.
      if (args.OldValue != null) {
        uiElement.RemoveHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(OnMouseLeaveHandler));
        uiElement.RemoveHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(OnMouseEnterHandler));
      }

      if (args.NewValue != null) {
        uiElement.AddHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(OnMouseLeaveHandler));
        uiElement.AddHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(OnMouseEnterHandler));
      }
    }

    static void ExecuteMouseOverCommand(object sender, object e) {
      var element = sender as DependencyObject;
      if (element == null) {
        return;
      }

      var command = element.GetValue(MouseOverCommand) as ICommand;
      if (command == null) {
        return;
      }

      // The command itself decides whether to run through CanExecute. Enter and leave can be told
      // apart only through the RoutedEvent in the args.
      if (command.CanExecute(e)) {
        command.Execute(e);
      }
    }


    static void OnMouseEnterHandler(object sender, RoutedEventArgs eventArgs) {
      ExecuteMouseOverCommand(sender, eventArgs);
    }

    static void OnMouseLeaveHandler(object sender, RoutedEventArgs eventArgs) {
      ExecuteMouseOverCommand(sender, eventArgs);
    }

    /// <summary>
    /// The Get/Set pair follows the attached-property naming convention, which lets XAML set
    /// MouseOverCommand on any element.
    /// </summary>
    public static void SetMouseOverCommand(DependencyObject element, ICommand value) {
      element.SetValue(MouseOverCommand, value);
    }

    public static ICommand GetMouseOverCommand(DependencyObject element) {
      return element.GetValue(MouseOverCommand) as ICommand;
    }
    #endregion
  }
}
