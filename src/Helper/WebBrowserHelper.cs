/*
 * Defines an attached Url property whose change callback copies each new value into a WPF
 * WebBrowser's Source. This lets the displayed page be chosen through a binding or a SetUrl call.
 */
#region "using"

using System;
using System.Windows;
using System.Windows.Controls;
#endregion


namespace 스마트스토어_리뷰추출기.Helper
{
    public class WebBrowserHelper
    {
        public static string GetUrl(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(UrlProperty);
        }

        public static void SetUrl(DependencyObject dependencyObject, string body)
        {
            dependencyObject.SetValue(UrlProperty, body);
        }

        public static readonly DependencyProperty UrlProperty =DependencyProperty.RegisterAttached(name: "Url",propertyType:typeof(string),ownerType:typeof(WebBrowserHelper),defaultMetadata: new PropertyMetadata(propertyChangedCallback: new PropertyChangedCallback(OnUrlChanged)));

        private static void OnUrlChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            WebBrowser webDomObject = d as WebBrowser;

            // Setting Url on anything other than a WebBrowser stores the value but changes
            // nothing.
            if (webDomObject == null)
            {
                return;
            }
            System.Uri newUri = null;
            // A string becomes an absolute Uri, and null, empty or blank strings clear Source; a
            // relative or malformed string makes the Uri constructor throw. A Uri is used as is,
            // and any other value sets Source to null.
            if (e.NewValue is string newUrl) newUri = string.IsNullOrWhiteSpace(newUrl) ? null : new Uri(newUrl);
            else if (e.NewValue is Uri uri) newUri = uri;
            webDomObject.Source = newUri;
        }
    }

   
}
