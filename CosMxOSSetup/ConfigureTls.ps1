# Enables TLS 1.2 for the .NET Framework and the OS (SChannel). Run by the installer after the updates.
Write-Output "1. Enabling TLS 1.2 for .NET Framework"
foreach ($key in 'HKLM:\SOFTWARE\Microsoft\.NETFramework\v4.0.30319', 'HKLM:\SOFTWARE\Wow6432Node\Microsoft\.NETFramework\v4.0.30319') {
    Set-ItemProperty -Path $key -Name 'SchUseStrongCrypto' -Value 1 -Type DWord
    Set-ItemProperty -Path $key -Name 'SystemDefaultTlsVersions' -Value 1 -Type DWord
}
Write-Output "2. Enabling TLS 1.2 for SChannel"
foreach ($side in 'Client', 'Server') {
    $key = "HKLM:\SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2\$side"
    New-Item -Path $key -Force | Out-Null
    Set-ItemProperty -Path $key -Name 'Enabled' -Value 1 -Type DWord
    Set-ItemProperty -Path $key -Name 'DisabledByDefault' -Value 0 -Type DWord
}
Write-Output "TLS 1.2 configuration complete"
