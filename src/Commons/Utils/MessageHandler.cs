/*
 * Builds a small modal WPF dialog in code with a message and three buttons, and returns which one
 * was pressed. Each button's click handler stores its value in a shared local and closes the
 * window. ShowDialog blocks until the window closes, and that local is then returned.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MileLio.Commons.Utils
{
    public enum MessageConfirmationResult
    {
        Yes,
        No,
        Cancel
    }

    public static class MessageHandler
    {
        /// <summary>
        /// Muestra una ventana modal con el mensaje y tres botones con los textos dados.
        /// Devuelve el botón presionado, o Cancel si se cierra la ventana.
        /// </summary>
        public static MessageConfirmationResult ShowConfirmationMessageCancel(Window owner, string message, string title, string yesText, string noText, string cancelText)
        {
            // Stays Cancel when the window is closed from its title bar or by any means other than
            // a button.
            var resultado = MessageConfirmationResult.Cancel;
            var ventana = new Window
            {
                Owner = owner,
                Title = title ?? string.Empty,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            var botones = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            var opciones = new[]
            {
                Tuple.Create(yesText, MessageConfirmationResult.Yes),
                Tuple.Create(noText, MessageConfirmationResult.No),
                Tuple.Create(cancelText, MessageConfirmationResult.Cancel)
            };
            foreach (var opcion in opciones)
            {
                var boton = new Button { Content = opcion.Item1, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
                // Each handler captures its own value, so the second button, for example, yields
                // No.
                var valor = opcion.Item2;
                boton.Click += (sender, e) =>
                {
                    resultado = valor;
                    ventana.Close();
                };
                botones.Children.Add(boton);
            }
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(4) });
            panel.Children.Add(botones);
            ventana.Content = panel;
            ventana.ShowDialog();
            return resultado;
        }
    }
}
