/*
 * Builds a machine fingerprint when the window opens: the constructor writes the hostname, domain
 * name and details of each non-virtual Ethernet or Wi-Fi adapter to NSFingerprint.txt on the
 * desktop, picks one adapter's MAC address for the MacAddressText box, then reads the file back
 * into one string. The key handlers keep the box showing the picked address whatever is typed.
 * Copy puts the shown text on the clipboard and reveals errorLabel until the mouse leaves it. The
 * border and image let the window be dragged.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;

namespace Get_License
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Every line of the written file joined with no separator between them, filled by the
        /// read-back at the end of GetMacAdress; it starts null, which string concatenation treats
        /// as empty.
        /// </summary>
        private string fingerPrinterInformation;
        /// <summary>
        /// Counts every enumerated adapter, filtered or not, and is never reset, so a second call
        /// to GetMacAdress continues from the previous total.
        /// </summary>
        int counter;
        /// <summary>
        /// The picked address as PhysicalAddress.ToString gives it, hex digits with no separators;
        /// stays null if no adapter qualifies.
        /// </summary>
        private string macAddress;
        public MainWindow()
        {
            InitializeComponent();
            GetMacAdress();
        }

        public void GetMacAdress()
        {
            // Overwrites any existing RenbeNex.txt on the desktop. The writer must be disposed
            // before the file is read back below, or the reader would see an unflushed file.
            using (StreamWriter writer = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt"))
            {
                writer.WriteLine("Hostname: {0}", Dns.GetHostName());
                // Any exception while reading the domain name is replaced by a fixed line, so the
                // rest of the report is still written.
                try
                {
                    writer.WriteLine("Domain name: {0}", IPGlobalProperties.GetIPGlobalProperties().DomainName);
                }
                catch (Exception)
                    {
                        writer.WriteLine("No Domain name registered");
                    }

                writer.WriteLine("###########################");
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in nics)
                {
                    // Incremented before the type filter, so counter is 1 only while handling the
                    // first adapter the system lists, even if that one is then skipped.
                    counter += 1;
                    // Keeps Ethernet and Wi-Fi adapters whose description contains none of the
                    // case-sensitive substrings "Virtual", "virtual" or "Bluetooth"; only these
                    // reach the report and the MAC selection.
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                        if (!adapter.Description.Contains("Virtual") && !adapter.Description.Contains("VirtualBox") && !adapter.Description.Contains("virtual") && !adapter.Description.Contains("Bluetooth"))
                        {
                            writer.WriteLine("Description: {0} ", adapter.Description);
                            writer.WriteLine("Name: {0} ", adapter.Name);
                            writer.WriteLine("OpterationalStatus: {0} ", adapter.OperationalStatus);
                            writer.WriteLine("NetworkInterfaceType: {0} ", adapter.NetworkInterfaceType);
                            writer.WriteLine("MacAdress: {0} ", adapter.GetPhysicalAddress().ToString());
                            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                            foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapterProperties.UnicastAddresses)
                            {
                                // Only IPv4 addresses are written; IPv6 entries are dropped.
                                if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    writer.WriteLine("IPAddress: {0}", unicastIPAddressInformation.Address.ToString());
                                }
                                
                            }
                           
                            writer.WriteLine("###########################");


                            //Locate the correct mac address
                            if (adapter.OperationalStatus.ToString() == "Up" && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && (adapter.GetPhysicalAddress().ToString()[0] != '0' || adapter.GetPhysicalAddress().ToString()[1] != '0' || adapter.GetPhysicalAddress().ToString()[2] != '8' || adapter.GetPhysicalAddress().ToString()[3] != '0'))
                            {
                                // Each qualifying adapter overwrites the previous pick, so the
                                // last match in enumeration order wins. This branch takes an Up
                                // Ethernet adapter unless its address starts with 0080, e.g.
                                // 0080ABCDEF12 fails here and falls through to the later branches.
                                macAddress = adapter.GetPhysicalAddress().ToString();
                                MacAddressText.Text = macAddress;
                            }
                            else if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && adapter.OperationalStatus.ToString() == "Up")
                            {
                                // An Up Wi-Fi adapter is taken here; an Ethernet adapter never
                                // reaches this pick, whatever its address.
                                macAddress = adapter.GetPhysicalAddress().ToString();
                                MacAddressText.Text = macAddress;
                            }
                            else if (counter == 1 && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                            {
                                // Fallback for an Ethernet adapter that is down or starts with
                                // 0080, taken only if it was the very first adapter listed.
                                macAddress = adapter.GetPhysicalAddress().ToString();
                                MacAddressText.Text = macAddress;
                            }

                        }
                }
                // Empty text means no branch above matched any adapter.
                if (MacAddressText.Text == "")
                {
                    MessageBox.Show("Please Find the mac address in the file " + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt", "Couldn't locate the correct mac adress", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
           
            // Opened only after the writer's using block has disposed it, so the read sees the
            // whole report.
            using (StreamReader reader = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt"))
            {
               
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    fingerPrinterInformation += line;
                }
                reader.Close();
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ManuelMail_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("If the Mac address field is empty please locate your mac address in the file from your desktop: " + Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\NSFingerprint.txt", "Help", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk);
        }


        private void MacAddressText_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void MacAddressText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Restoring macAddress on every key press and release undoes any typing, keeping the
            // box equal to the detected address.
            MacAddressText.Text = macAddress;
        }

        private void MacAddressText_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            MacAddressText.Text = macAddress;
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(MacAddressText.Text);

            // Stays visible until Copy_MouseLeave hides it again.
            this.errorLabel.Visibility = System.Windows.Visibility.Visible;
        }



        private void Copy_MouseLeave(object sender, MouseEventArgs e)
        {
            this.errorLabel.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
