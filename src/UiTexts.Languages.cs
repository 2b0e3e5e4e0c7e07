namespace WindowsFormsApplication2
{
    internal static partial class UiTexts
    {
        // One table a language, in UiLanguage order from Spanish (Spain) to Swedish, the texts one
        // a line in the order of the English table; Swiss German is derived from German.
        private static readonly string[] Translations =
        {
            // es-ES
            @"
Cuenta
Iniciar sesión
Ejecutar tras grabar
Velocidad (baudios)
Grabador STM32 multipuerto
Examinar…
Borrar historial
Ayuda de conexión
Cerrar
Exportar
No
Registro
Sí
Conecta un adaptador USB-UART y pulsa Actualizar o Detectar.
No se han encontrado puertos serie
Error: 
Exportar registros
Firmware
Dirección flash
Las placas deben estar en el bootloader del sistema STM32 (BOOT0 alto).
Escribir a {0}
Edición: {0}
Abrir {0}
Versión {0}
Grabador STM32 multipuerto
El borrado completo elimina toda la flash, incluidos los datos guardados en ella. ¿Continuar?
Borrado completo del chip
Cerrar
Qué línea del adaptador controla RESET y BOOT0:
DTR → RESET, RTS → BOOT0
Ninguna: BOOT0 y reset a mano
RTS → RESET, DTR → BOOT0
Usa niveles de 3.3 V. Sin cableado DTR/RTS, mantén BOOT0 alto y pulsa reset antes de Iniciar.
TXD del adaptador → RX del MCU (PA10), RXD del adaptador → TX del MCU (PA9), GND → GND.
#
Información
Sin respuesta del bootloader: revisa el cableado, BOOT0 y el reset.
Idioma
Automático
Añadidos: {0}
Puertos actuales: {0}
Aún no hay ningún puerto serie.
Esperando nuevos puertos serie
Detectar
1. Conecta los adaptadores uno a uno.\n2. Cada puerto nuevo se añade a la lista.\n3. Pulsa Detener al terminar.
Detener
Detectar puertos nuevos
Registro
No se pudieron enumerar los puertos serie: {0}
Error de inicialización: {0}
Detectando puertos nuevos…
Detección detenida, {0} puerto(s) en la lista.
No se pudo cargar el firmware: {0}
No se pudo leer el historial de archivos: {0}
No se pudo leer la configuración: {0}
Firmware cargado: {0} bytes en 0x{1}
Archivo binario cargado: {0} bytes
Puerto añadido: {0}
[{0}] Completado
[{0}] Error: {1}
[{0}] Fallo: {1}
[{0}] No se pudo iniciar
No se pudo guardar el historial de archivos: {0}
No se pudo guardar la configuración: {0}
[{0}] Iniciando
Dirección flash fijada por el usuario: 0x{0}
Elige primero un archivo de firmware.
No se pudo borrar el historial: 
Error al exportar: 
Guardado en 
Historial de archivos borrado.
Introduce una velocidad en baudios válida.
Espera a que terminen todas las grabaciones.
Inicio de sesión cancelado.
Inicia sesión antes de grabar.
No hay ningún puerto serie en la lista.
Servicio de cuenta no disponible: {0}
Marca al menos un puerto.
Tu sesión ha caducado; vuelve a iniciar sesión.
No se pudo iniciar la grabación.
Detenido por el usuario.
Grabación finalizada.
Puerto
{0} puerto(s)
Progreso
Actualizar
Registro
Puertos serie
Iniciar
Estado
Completado
Grabando
Error
Inactivo
Reiniciando
Detenido
Detener
Detener todo
Detenido
Error
Exportar
Advertencia
Doble clic para fijar la dirección flash (hex). Vacío: la dirección del archivo.",
            // es-MX
            @"
Cuenta
Iniciar sesión
Ejecutar después de grabar
Velocidad (baudios)
Grabador STM32 multipuerto
Examinar…
Borrar historial
Ayuda de cableado
Cerrar
Exportar
No
Registro
Sí
Conecta un adaptador USB-UART y presiona Actualizar o Detectar.
No se encontraron puertos seriales
Error: 
Exportar registros
Firmware
Dirección flash
Las tarjetas deben estar en el bootloader del sistema STM32 (BOOT0 en alto).
Escribir a {0}
Edición: {0}
Abrir {0}
Versión {0}
Grabador STM32 multipuerto
El borrado completo elimina toda la flash, incluidos los datos guardados ahí. ¿Continuar?
Borrado completo del chip
Cerrar
Qué línea del adaptador controla RESET y BOOT0:
DTR → RESET, RTS → BOOT0
Ninguna: BOOT0 y reset manualmente
RTS → RESET, DTR → BOOT0
Usa niveles de 3.3 V. Sin cableado DTR/RTS, mantén BOOT0 en alto y presiona reset antes de Iniciar.
TXD del adaptador → RX del MCU (PA10), RXD del adaptador → TX del MCU (PA9), GND → GND.
#
Información
Sin respuesta del bootloader: revisa el cableado, BOOT0 y el reset.
Idioma
Automático
Agregados: {0}
Puertos actuales: {0}
Aún no hay ningún puerto serial.
Esperando nuevos puertos seriales
Detectar
1. Conecta los adaptadores uno por uno.\n2. Cada puerto nuevo se agrega a la lista.\n3. Presiona Detener al terminar.
Detener
Detectar puertos nuevos
Registro
No se pudieron listar los puertos seriales: {0}
Error de inicialización: {0}
Detectando puertos nuevos…
Detección detenida, {0} puerto(s) en la lista.
No se pudo cargar el firmware: {0}
No se pudo leer el historial de archivos: {0}
No se pudo leer la configuración: {0}
Firmware cargado: {0} bytes en 0x{1}
Archivo binario cargado: {0} bytes
Puerto agregado: {0}
[{0}] Completado
[{0}] Error: {1}
[{0}] Falló: {1}
[{0}] No se pudo iniciar
No se pudo guardar el historial de archivos: {0}
No se pudo guardar la configuración: {0}
[{0}] Iniciando
Dirección flash definida por el usuario: 0x{0}
Primero elige un archivo de firmware.
No se pudo borrar el historial: 
Error al exportar: 
Guardado en 
Historial de archivos borrado.
Ingresa una velocidad en baudios válida.
Espera a que terminen todas las grabaciones.
Inicio de sesión cancelado.
Inicia sesión antes de grabar.
No hay ningún puerto serial en la lista.
Servicio de cuenta no disponible: {0}
Selecciona al menos un puerto.
Tu sesión expiró; vuelve a iniciar sesión.
No se pudo iniciar la grabación.
Detenido por el usuario.
Grabación finalizada.
Puerto
{0} puerto(s)
Progreso
Actualizar
Registro
Puertos seriales
Iniciar
Estado
Completado
Grabando
Error
Inactivo
Reiniciando
Detenido
Detener
Detener todo
Detenido
Error
Exportar
Advertencia
Doble clic para definir la dirección flash (hex). Vacío: la dirección del archivo.",
            // pt-BR
            @"
Conta
Entrar
Executar após gravar
Taxa de baud
Gravador STM32 multiporta
Procurar…
Limpar histórico
Ajuda de conexões
Fechar
Exportar
Não
Log
Sim
Conecte um adaptador USB-UART e clique em Atualizar ou Detectar.
Nenhuma porta serial encontrada
Erro: 
Exportar logs
Firmware
Endereço flash
As placas devem estar no bootloader de sistema do STM32 (BOOT0 em nível alto).
Escreva para {0}
Edição: {0}
Abrir {0}
Versão {0}
Gravador STM32 multiporta
O apagamento completo apaga toda a flash, inclusive os dados armazenados nela. Continuar?
Apagar o chip inteiro
Fechar
Qual linha do adaptador controla RESET e BOOT0:
DTR → RESET, RTS → BOOT0
Nenhuma: BOOT0 e reset manuais
RTS → RESET, DTR → BOOT0
Use níveis de 3.3 V. Sem conexão DTR/RTS, mantenha BOOT0 em alto e pressione reset antes de Iniciar.
TXD do adaptador → RX do MCU (PA10), RXD do adaptador → TX do MCU (PA9), GND → GND.
#
Informações
Sem resposta do bootloader: verifique as conexões, o BOOT0 e o reset.
Idioma
Automático
Adicionadas: {0}
Portas atuais: {0}
Nenhuma porta serial ainda.
Aguardando novas portas seriais
Detectar
1. Conecte os adaptadores um por um.\n2. Cada porta nova é adicionada à lista.\n3. Clique em Parar ao terminar.
Parar
Detectar novas portas
Log
Não foi possível listar as portas seriais: {0}
Falha na inicialização: {0}
Detectando novas portas…
Detecção parada, {0} porta(s) na lista.
Não foi possível carregar o firmware: {0}
Não foi possível ler o histórico de arquivos: {0}
Não foi possível ler as configurações: {0}
Firmware carregado: {0} bytes em 0x{1}
Arquivo binário carregado: {0} bytes
Porta adicionada: {0}
[{0}] Concluído
[{0}] Erro: {1}
[{0}] Falha: {1}
[{0}] Falha ao iniciar
Não foi possível salvar o histórico de arquivos: {0}
Não foi possível salvar as configurações: {0}
[{0}] Iniciando
Endereço flash definido pelo usuário: 0x{0}
Escolha primeiro um arquivo de firmware.
Não foi possível limpar o histórico: 
Falha ao exportar: 
Salvo em 
Histórico de arquivos limpo.
Informe uma taxa de baud válida.
Aguarde o fim de todas as gravações.
Login cancelado.
Faça login antes de gravar.
Nenhuma porta serial na lista.
Serviço de conta indisponível: {0}
Marque pelo menos uma porta.
Sua sessão expirou; faça login novamente.
Não foi possível iniciar a gravação.
Parado pelo usuário.
Gravação concluída.
Porta
{0} porta(s)
Progresso
Atualizar
Log
Portas seriais
Iniciar
Status
Concluído
Gravando
Falhou
Ocioso
Reiniciando
Parado
Parar
Parar tudo
Parado
Erro
Exportar
Aviso
Clique duplo para definir o endereço flash (hex). Vazio: endereço do arquivo.",
            // de-DE
            @"
Konto
Anmelden
Nach dem Flashen starten
Baudrate
STM32 Multi-Port-Flasher
Durchsuchen…
Verlauf löschen
Verdrahtungshilfe
Schließen
Exportieren
Nein
Protokoll
Ja
USB-UART-Adapter anschließen, dann Aktualisieren oder Überwachen drücken.
Keine seriellen Ports gefunden
Fehler: 
Protokolle exportieren
Firmware
Flash-Adresse
Die Boards müssen im STM32-System-Bootloader sein (BOOT0 auf High).
An {0} schreiben
Edition: {0}
{0} öffnen
Version {0}
STM32 Multi-Port-Flasher
Beim vollständigen Löschen wird der gesamte Flash gelöscht, auch alle dort gespeicherten Daten. Fortfahren?
Chip vollständig löschen
Schließen
Welche Adapterleitung steuert RESET und BOOT0?
DTR → RESET, RTS → BOOT0
Keine: BOOT0 setzen und Reset von Hand
RTS → RESET, DTR → BOOT0
Pegel von 3.3 V verwenden. Ohne DTR/RTS-Verdrahtung BOOT0 auf High halten und vor Starten Reset drücken.
Adapter-TXD → MCU-RX (PA10), Adapter-RXD → MCU-TX (PA9), GND → GND.
#
Info
Keine Antwort vom Bootloader: Verdrahtung, BOOT0 und Reset prüfen.
Sprache
Automatisch
Hinzugefügt: {0}
Aktuelle Ports: {0}
Noch kein serieller Port.
Warte auf neue serielle Ports
Überwachen
1. Adapter nacheinander anschließen.\n2. Jeder neue Port wird zur Liste hinzugefügt.\n3. Zum Schluss Stopp drücken.
Stopp
Auf neue Ports warten
Protokoll
Serielle Ports konnten nicht ermittelt werden: {0}
Initialisierung fehlgeschlagen: {0}
Warte auf neue Ports…
Überwachung beendet, {0} Port(s) in der Liste.
Firmware konnte nicht geladen werden: {0}
Dateiverlauf konnte nicht gelesen werden: {0}
Einstellungen konnten nicht gelesen werden: {0}
Firmware geladen: {0} Bytes ab 0x{1}
Rohdatei geladen: {0} Bytes
Port hinzugefügt: {0}
[{0}] Fertig
[{0}] Fehler: {1}
[{0}] Fehlgeschlagen: {1}
[{0}] Start fehlgeschlagen
Dateiverlauf konnte nicht gespeichert werden: {0}
Einstellungen konnten nicht gespeichert werden: {0}
[{0}] Wird gestartet
Flash-Adresse vom Benutzer gesetzt: 0x{0}
Bitte zuerst eine Firmware-Datei auswählen.
Verlauf konnte nicht gelöscht werden: 
Export fehlgeschlagen: 
Gespeichert unter 
Dateiverlauf gelöscht.
Bitte eine gültige Baudrate eingeben.
Bitte warten, bis alle Downloads beendet sind.
Anmeldung abgebrochen.
Bitte vor dem Flashen anmelden.
Keine seriellen Ports in der Liste.
Kontodienst nicht verfügbar: {0}
Bitte mindestens einen Port auswählen.
Sitzung abgelaufen, bitte erneut anmelden.
Download konnte nicht gestartet werden.
Vom Benutzer gestoppt.
Flashen abgeschlossen.
Port
{0} Port(s)
Fortschritt
Aktualisieren
Protokoll
Serielle Ports
Starten
Status
Fertig
Wird übertragen
Fehlgeschlagen
Bereit
Startet neu
Gestoppt
Stopp
Alle stoppen
Gestoppt
Fehler
Export
Warnung
Doppelklicken, um die Flash-Adresse (hex) festzulegen. Leer: Adresse aus der Datei.",
            // fr-FR
            @"
Compte
Se connecter
Lancer après programmation
Débit (bauds)
Programmateur STM32 multiport
Parcourir…
Effacer l'historique
Aide au câblage
Fermer
Exporter
Non
Journal
Oui
Branchez un adaptateur USB-UART, puis cliquez sur Actualiser ou Détecter.
Aucun port série trouvé
Erreur : 
Exporter les journaux
Firmware
Adresse flash
Les cartes doivent être dans le bootloader système du STM32 (BOOT0 à l'état haut).
Écrire à {0}
Édition : {0}
Ouvrir {0}
Version {0}
Programmateur STM32 multiport
L'effacement complet supprime toute la flash, y compris les données qui s'y trouvent. Continuer ?
Effacement complet de la puce
Fermer
Ligne de l'adaptateur qui pilote RESET et BOOT0 :
DTR → RESET, RTS → BOOT0
Aucune : BOOT0 et reset à la main
RTS → RESET, DTR → BOOT0
Utilisez des niveaux 3.3 V. Sans câblage DTR/RTS, maintenez BOOT0 haut et appuyez sur reset avant Démarrer.
TXD adaptateur → RX du MCU (PA10), RXD adaptateur → TX du MCU (PA9), GND → GND.
#
Infos
Pas de réponse du bootloader : vérifiez le câblage, BOOT0 et le reset.
Langue
Automatique
Ajoutés : {0}
Ports actuels : {0}
Aucun port série pour l'instant.
En attente de nouveaux ports série
Détecter
1. Branchez les adaptateurs un par un.\n2. Chaque nouveau port est ajouté à la liste.\n3. Cliquez sur Arrêter à la fin.
Arrêter
Détecter les nouveaux ports
Journal
Impossible de lister les ports série : {0}
Échec de l'initialisation : {0}
Détection des nouveaux ports…
Détection arrêtée, {0} port(s) listé(s).
Impossible de charger le firmware : {0}
Impossible de lire l'historique des fichiers : {0}
Impossible de lire les paramètres : {0}
Firmware chargé : {0} octets à 0x{1}
Fichier brut chargé : {0} octets
Port ajouté : {0}
[{0}] Terminé
[{0}] Erreur : {1}
[{0}] Échec : {1}
[{0}] Échec du démarrage
Impossible d'enregistrer l'historique des fichiers : {0}
Impossible d'enregistrer les paramètres : {0}
[{0}] Démarrage
Adresse flash définie par l'utilisateur : 0x{0}
Choisissez d'abord un fichier firmware.
Impossible d'effacer l'historique : 
Échec de l'exportation : 
Enregistré dans 
Historique des fichiers effacé.
Saisissez un débit en bauds valide.
Attendez la fin de toutes les programmations.
Connexion annulée.
Connectez-vous avant de programmer.
Aucun port série dans la liste.
Service de compte indisponible : {0}
Cochez au moins un port.
Votre session a expiré ; reconnectez-vous.
Impossible de démarrer la programmation.
Arrêté par l'utilisateur.
Programmation terminée.
Port
{0} port(s)
Progression
Actualiser
Journal
Ports série
Démarrer
État
Terminé
Programmation
Échec
Inactif
Redémarrage
Arrêté
Arrêter
Tout arrêter
Arrêté
Erreur
Exportation
Avertissement
Double-cliquez pour définir l'adresse flash (hex). Vide : adresse du fichier.",
            // ja
            @"
アカウント
ログイン
書き込み後に実行
ボーレート
STM32 マルチポート書き込みツール
参照…
履歴をクリア
配線ヘルプ
閉じる
エクスポート
いいえ
ログ
はい
USB-UART アダプターを接続し、「更新」または「監視」を押してください。
シリアルポートが見つかりません
エラー: 
ログをエクスポート
ファームウェア
書き込みアドレス
ボードを STM32 システムブートローダーで起動してください (BOOT0 = High)。
お問い合わせ: {0}
エディション: {0}
{0} を開く
バージョン {0}
STM32 マルチポート書き込みツール
チップ全消去はフラッシュ全体を消去し、保存されたデータも失われます。続行しますか?
チップ全消去
閉じる
RESET と BOOT0 を制御するアダプターの信号線:
DTR → RESET、RTS → BOOT0
なし: BOOT0 とリセットを手動で操作
RTS → RESET、DTR → BOOT0
3.3 V レベルを使用してください。DTR/RTS 未配線の場合は、BOOT0 を High にしてリセットを押してから開始してください。
アダプター TXD → MCU RX (PA10)、アダプター RXD → MCU TX (PA9)、GND → GND。
#
情報
ブートローダーから応答がありません。配線、BOOT0、リセットを確認してください。
言語
自動
追加: {0}
現在のポート: {0}
シリアルポートはまだありません。
新しいシリアルポートを待機中
監視
1. アダプターを 1 つずつ接続します。\n2. 新しいポートがリストに追加されます。\n3. 終わったら「停止」を押します。
停止
新しいポートの監視
ログ
シリアルポートを列挙できません: {0}
初期化に失敗しました: {0}
新しいポートを監視中…
監視を停止しました (ポート {0} 個)。
ファームウェアを読み込めません: {0}
ファイル履歴を読み込めません: {0}
設定を読み込めません: {0}
ファームウェアを読み込みました: {0} バイト、アドレス 0x{1}
バイナリファイルを読み込みました: {0} バイト
ポートを追加: {0}
[{0}] 完了
[{0}] エラー: {1}
[{0}] 失敗: {1}
[{0}] 開始に失敗しました
ファイル履歴を保存できません: {0}
設定を保存できません: {0}
[{0}] 開始中
ユーザー指定の書き込みアドレス: 0x{0}
先にファームウェアファイルを選択してください。
履歴をクリアできません: 
エクスポートに失敗しました: 
保存先: 
ファイル履歴をクリアしました。
有効なボーレートを入力してください。
すべてのダウンロードが終わるまでお待ちください。
ログインがキャンセルされました。
書き込む前にログインしてください。
シリアルポートがありません。
アカウントサービスを利用できません: {0}
ポートを 1 つ以上選択してください。
セッションの有効期限が切れました。再度ログインしてください。
ダウンロードを開始できません。
ユーザーが停止しました。
書き込みが完了しました。
ポート
{0} 個のポート
進行状況
更新
ログ
シリアルポート
開始
状態
完了
ダウンロード中
失敗
待機中
再起動中
停止済み
停止
すべて停止
停止済み
エラー
エクスポート
警告
ダブルクリックで書き込みアドレス (hex) を設定。空欄の場合はファイルのアドレスを使用。",
            // ko
            @"
계정
로그인
플래싱 후 실행
보드레이트
STM32 멀티 포트 플래셔
찾아보기…
기록 지우기
배선 도움말
닫기
내보내기
아니요
로그
예
USB-UART 어댑터를 연결한 후 [새로 고침] 또는 [감지]를 누르세요.
시리얼 포트를 찾을 수 없음
오류: 
로그 내보내기
펌웨어
플래시 주소
보드가 STM32 시스템 부트로더 모드(BOOT0 High)여야 합니다.
문의: {0}
에디션: {0}
{0} 열기
버전 {0}
STM32 멀티 포트 플래셔
칩 전체 지우기는 저장된 데이터를 포함해 플래시 전체를 지웁니다. 계속하시겠습니까?
칩 전체 지우기
닫기
RESET과 BOOT0을 제어하는 어댑터 신호선:
DTR → RESET, RTS → BOOT0
없음: BOOT0과 리셋을 수동으로 조작
RTS → RESET, DTR → BOOT0
3.3 V 레벨을 사용하세요. DTR/RTS 배선이 없으면 시작 전에 BOOT0을 High로 두고 리셋을 누르세요.
어댑터 TXD → MCU RX(PA10), 어댑터 RXD → MCU TX(PA9), GND → GND.
#
정보
부트로더 응답 없음: 배선, BOOT0, 리셋을 확인하세요.
언어
자동
추가됨: {0}
현재 포트: {0}
아직 시리얼 포트가 없습니다.
새 시리얼 포트 대기 중
감지
1. 어댑터를 하나씩 연결하세요.\n2. 새 포트가 목록에 추가됩니다.\n3. 완료되면 [중지]를 누르세요.
중지
새 포트 감지
로그
시리얼 포트를 나열할 수 없음: {0}
초기화 실패: {0}
새 포트 감지 중…
감지 중지됨, 포트 {0}개 등록됨.
펌웨어를 불러올 수 없음: {0}
파일 기록을 읽을 수 없음: {0}
설정을 읽을 수 없음: {0}
펌웨어 불러옴: {0}바이트, 주소 0x{1}
원시 파일 불러옴: {0}바이트
포트 추가됨: {0}
[{0}] 완료
[{0}] 오류: {1}
[{0}] 실패: {1}
[{0}] 시작 실패
파일 기록을 저장할 수 없음: {0}
설정을 저장할 수 없음: {0}
[{0}] 시작 중
사용자 지정 플래시 주소: 0x{0}
먼저 펌웨어 파일을 선택하세요.
기록을 지울 수 없음: 
내보내기 실패: 
저장 위치: 
파일 기록을 지웠습니다.
올바른 보드레이트를 입력하세요.
모든 다운로드가 끝날 때까지 기다리세요.
로그인이 취소되었습니다.
플래싱 전에 로그인하세요.
등록된 시리얼 포트가 없습니다.
계정 서비스를 사용할 수 없음: {0}
포트를 하나 이상 선택하세요.
세션이 만료되었습니다. 다시 로그인하세요.
다운로드를 시작할 수 없습니다.
사용자가 중지함.
플래싱 완료.
포트
포트 {0}개
진행률
새로 고침
로그
시리얼 포트
시작
상태
완료
다운로드 중
실패
대기
재시작 중
중지됨
중지
모두 중지
중지됨
오류
내보내기
경고
더블클릭하여 플래시 주소(hex)를 설정합니다. 비워 두면 파일의 주소를 사용합니다.",
            // zh-Hans
            @"
账户
登录
烧录后运行
波特率
STM32 多串口烧录工具
浏览…
清除历史记录
接线帮助
关闭
导出
否
日志
是
请插入 USB-UART 适配器，然后点击“刷新”或“监听”。
未找到串口
错误： 
导出日志
固件
烧录地址
开发板须处于 STM32 系统 Bootloader 模式（BOOT0 为高电平）。
联系：{0}
版本类型：{0}
打开 {0}
版本 {0}
STM32 多串口烧录工具
整片擦除会清除整个 Flash，包括其中保存的所有数据。是否继续？
整片擦除
关闭
由适配器的哪根信号线控制 RESET 和 BOOT0：
DTR → RESET，RTS → BOOT0
无：手动设置 BOOT0 并复位
RTS → RESET，DTR → BOOT0
请使用 3.3 V 电平。若未连接 DTR/RTS，请在开始前将 BOOT0 拉高并按下复位。
适配器 TXD → MCU RX (PA10)，适配器 RXD → MCU TX (PA9)，GND → GND。
#
信息
Bootloader 无应答：请检查接线、BOOT0 和复位。
语言
自动
已添加：{0}
当前串口：{0}
暂无串口。
正在等待新串口
监听
1. 逐个插入适配器。\n2. 每个新串口都会加入列表。\n3. 完成后点击“停止”。
停止
监听新串口
日志
无法枚举串口：{0}
初始化失败：{0}
正在监听新串口…
监听已停止，共 {0} 个串口。
无法加载固件：{0}
无法读取文件历史记录：{0}
无法读取设置：{0}
已加载固件：{0} 字节，地址 0x{1}
已加载原始文件：{0} 字节
已添加串口：{0}
[{0}] 完成
[{0}] 错误：{1}
[{0}] 失败：{1}
[{0}] 启动失败
无法保存文件历史记录：{0}
无法保存设置：{0}
[{0}] 正在启动
用户设置的烧录地址：0x{0}
请先选择固件文件。
无法清除历史记录： 
导出失败： 
已保存到 
文件历史记录已清除。
请输入有效的波特率。
请等待所有下载结束。
已取消登录。
请先登录再烧录。
列表中没有串口。
账户服务不可用：{0}
请至少勾选一个串口。
会话已过期，请重新登录。
无法开始下载。
用户已停止。
烧录完成。
端口
{0} 个端口
进度
刷新
日志
串口
开始
状态
完成
下载中
失败
空闲
重启中
已停止
停止
全部停止
已停止
错误
导出
警告
双击设置烧录地址（hex）。留空则使用文件中的地址。",
            // ru
            @"
Аккаунт
Войти
Запуск после прошивки
Скорость (бод)
Многопортовый программатор STM32
Обзор…
Очистить историю
Схема подключения
Закрыть
Экспорт
Нет
Журнал
Да
Подключите адаптер USB-UART и нажмите «Обновить» или «Отслеживать».
COM-порты не найдены
Ошибка: 
Экспорт журналов
Прошивка
Адрес во Flash
Платы должны быть в системном загрузчике STM32 (на BOOT0 высокий уровень).
Написать на {0}
Редакция: {0}
Открыть {0}
Версия {0}
Многопортовый программатор STM32
Полное стирание чипа удалит всю Flash-память вместе с хранящимися там данными. Продолжить?
Полное стирание чипа
Закрыть
Какая линия адаптера управляет RESET и BOOT0?
DTR → RESET, RTS → BOOT0
Нет: BOOT0 и сброс вручную
RTS → RESET, DTR → BOOT0
Используйте уровни 3.3 V. Без линий DTR/RTS подайте высокий уровень на BOOT0 и нажмите сброс перед «Старт».
TXD адаптера → RX МК (PA10), RXD адаптера → TX МК (PA9), GND → GND.
#
Информация
Загрузчик не отвечает: проверьте подключение, BOOT0 и сброс.
Язык
Авто
Добавлено: {0}
Текущие порты: {0}
Пока нет COM-портов.
Ожидание новых COM-портов
Отслеживать
1. Подключайте адаптеры по одному.\n2. Каждый новый порт добавляется в список.\n3. По окончании нажмите «Стоп».
Стоп
Отслеживание новых портов
Журнал
Не удалось получить список COM-портов: {0}
Ошибка инициализации: {0}
Отслеживание новых портов…
Отслеживание остановлено, портов в списке: {0}.
Не удалось загрузить прошивку: {0}
Не удалось прочитать историю файлов: {0}
Не удалось прочитать настройки: {0}
Прошивка загружена: {0} байт с адреса 0x{1}
Загружен двоичный файл: {0} байт
Добавлен порт: {0}
[{0}] Готово
[{0}] Ошибка: {1}
[{0}] Сбой: {1}
[{0}] Не удалось запустить
Не удалось сохранить историю файлов: {0}
Не удалось сохранить настройки: {0}
[{0}] Запуск
Адрес во Flash задан пользователем: 0x{0}
Сначала выберите файл прошивки.
Не удалось очистить историю: 
Ошибка экспорта: 
Сохранено в 
История файлов очищена.
Введите допустимую скорость.
Дождитесь окончания всех загрузок.
Вход отменён.
Войдите перед прошивкой.
В списке нет COM-портов.
Сервис аккаунтов недоступен: {0}
Отметьте хотя бы один порт.
Сеанс истёк, войдите снова.
Не удалось начать загрузку.
Остановлено пользователем.
Прошивка завершена.
Порт
Портов: {0}
Прогресс
Обновить
Журнал
COM-порты
Старт
Статус
Готово
Загрузка
Сбой
Ожидание
Перезапуск
Остановлен
Остановить
Остановить все
Остановлено
Ошибка
Экспорт
Предупреждение
Двойной щелчок — задать адрес во Flash (hex). Пусто: адрес из файла.",
            // it-IT
            @"
Account
Accedi
Esegui dopo la programmazione
Velocità (baud)
Programmatore STM32 multiporta
Sfoglia…
Cancella cronologia
Guida ai collegamenti
Chiudi
Esporta
No
Log
Sì
Collega un adattatore USB-UART, poi premi Aggiorna o Rileva.
Nessuna porta seriale trovata
Errore: 
Esporta log
Firmware
Indirizzo flash
Le schede devono essere nel bootloader di sistema STM32 (BOOT0 alto).
Scrivi a {0}
Edizione: {0}
Apri {0}
Versione {0}
Programmatore STM32 multiporta
La cancellazione completa elimina tutta la flash, compresi i dati salvati al suo interno. Continuare?
Cancellazione completa del chip
Chiudi
Linea dell'adattatore che pilota RESET e BOOT0:
DTR → RESET, RTS → BOOT0
Nessuna: BOOT0 e reset a mano
RTS → RESET, DTR → BOOT0
Usa livelli a 3.3 V. Senza collegamenti DTR/RTS, tieni BOOT0 alto e premi reset prima di Avvia.
TXD adattatore → RX MCU (PA10), RXD adattatore → TX MCU (PA9), GND → GND.
#
Info
Nessuna risposta dal bootloader: controlla collegamenti, BOOT0 e reset.
Lingua
Automatica
Aggiunte: {0}
Porte attuali: {0}
Ancora nessuna porta seriale.
In attesa di nuove porte seriali
Rileva
1. Collega gli adattatori uno alla volta.\n2. Ogni nuova porta viene aggiunta all'elenco.\n3. Premi Interrompi alla fine.
Interrompi
Rileva nuove porte
Log
Impossibile elencare le porte seriali: {0}
Inizializzazione non riuscita: {0}
Rilevamento nuove porte…
Rilevamento interrotto, {0} porta/e in elenco.
Impossibile caricare il firmware: {0}
Impossibile leggere la cronologia dei file: {0}
Impossibile leggere le impostazioni: {0}
Firmware caricato: {0} byte a 0x{1}
File binario caricato: {0} byte
Porta aggiunta: {0}
[{0}] Completato
[{0}] Errore: {1}
[{0}] Non riuscito: {1}
[{0}] Avvio non riuscito
Impossibile salvare la cronologia dei file: {0}
Impossibile salvare le impostazioni: {0}
[{0}] Avvio
Indirizzo flash impostato dall'utente: 0x{0}
Scegli prima un file firmware.
Impossibile cancellare la cronologia: 
Esportazione non riuscita: 
Salvato in 
Cronologia dei file cancellata.
Inserisci una velocità in baud valida.
Attendi la fine di tutte le programmazioni.
Accesso annullato.
Accedi prima di programmare.
Nessuna porta seriale in elenco.
Servizio account non disponibile: {0}
Seleziona almeno una porta.
Sessione scaduta; accedi di nuovo.
Impossibile avviare la programmazione.
Interrotto dall'utente.
Programmazione completata.
Porta
{0} porta/e
Avanzamento
Aggiorna
Log
Porte seriali
Avvia
Stato
Completato
In programmazione
Non riuscito
Inattivo
Riavvio
Interrotto
Interrompi
Interrompi tutto
Interrotto
Errore
Esportazione
Avviso
Doppio clic per impostare l'indirizzo flash (hex). Vuoto: indirizzo del file.",
            // ar-SA
            @"
الحساب
تسجيل الدخول
التشغيل بعد البرمجة
معدل الباود
أداة برمجة STM32 متعددة المنافذ
استعراض…
مسح سجل الملفات
مساعدة التوصيل
إغلاق
تصدير
لا
السجل
نعم
وصّل محوّل USB-UART، ثم اضغط «تحديث» أو «مراقبة».
لم يُعثر على منافذ تسلسلية
خطأ: 
تصدير السجلات
البرنامج الثابت
عنوان الفلاش
يجب أن تكون اللوحات في محمّل الإقلاع النظامي لـ STM32 (BOOT0 مرتفع).
راسلنا على {0}
النسخة: {0}
فتح {0}
الإصدار {0}
أداة برمجة STM32 متعددة المنافذ
المسح الكامل للشريحة يحذف ذاكرة الفلاش كلها، بما فيها أي بيانات محفوظة عليها. هل تريد المتابعة؟
مسح الشريحة بالكامل
إغلاق
أي خط في المحوّل يتحكم في RESET وBOOT0:
DTR → RESET, RTS → BOOT0
لا شيء: اضبط BOOT0 وأعد التعيين يدويًا
RTS → RESET, DTR → BOOT0
استخدم مستويات 3.3 V. دون توصيل DTR/RTS، أبقِ BOOT0 مرتفعًا واضغط إعادة التعيين قبل «بدء».
TXD المحوّل → RX المتحكم (PA10)، RXD المحوّل → TX المتحكم (PA9)، GND → GND.
#
معلومات
لا رد من محمّل الإقلاع: تحقق من التوصيل وBOOT0 وإعادة التعيين.
اللغة
تلقائي
المُضاف: {0}
المنافذ الحالية: {0}
لا توجد منافذ تسلسلية بعد.
في انتظار منافذ تسلسلية جديدة
مراقبة
1. وصّل المحوّلات واحدًا تلو الآخر.\n2. يُضاف كل منفذ جديد إلى القائمة.\n3. اضغط «إيقاف» عند الانتهاء.
إيقاف
مراقبة المنافذ الجديدة
السجل
تعذّر سرد المنافذ التسلسلية: {0}
فشلت التهيئة: {0}
جارٍ مراقبة المنافذ الجديدة…
توقفت المراقبة، عدد المنافذ المدرجة: {0}.
تعذّر تحميل البرنامج الثابت: {0}
تعذّرت قراءة سجل الملفات: {0}
تعذّرت قراءة الإعدادات: {0}
تم تحميل البرنامج الثابت: {0} بايت عند 0x{1}
تم تحميل ملف خام: {0} بايت
أُضيف المنفذ: {0}
[{0}] تم
[{0}] خطأ: {1}
[{0}] فشل: {1}
[{0}] فشل البدء
تعذّر حفظ سجل الملفات: {0}
تعذّر حفظ الإعدادات: {0}
[{0}] جارٍ البدء
عنوان الفلاش الذي حدده المستخدم: 0x{0}
اختر ملف البرنامج الثابت أولًا.
تعذّر مسح سجل الملفات: 
فشل التصدير: 
تم الحفظ في 
تم مسح سجل الملفات.
أدخل معدل باود صالحًا.
انتظر حتى تنتهي جميع عمليات التنزيل.
تم إلغاء تسجيل الدخول.
سجّل الدخول قبل البرمجة.
لا توجد منافذ تسلسلية في القائمة.
خدمة الحساب غير متاحة: {0}
حدّد منفذًا واحدًا على الأقل.
انتهت صلاحية الجلسة؛ سجّل الدخول مجددًا.
تعذّر بدء التنزيل.
أوقفه المستخدم.
اكتملت البرمجة.
المنفذ
عدد المنافذ: {0}
التقدم
تحديث
السجل
المنافذ التسلسلية
بدء
الحالة
مكتمل
جارٍ التنزيل
فشل
خامل
جارٍ إعادة التشغيل
متوقف
إيقاف
إيقاف الكل
متوقف
خطأ
تصدير
تحذير
انقر نقرًا مزدوجًا لتعيين عنوان الفلاش (hex). فارغ: العنوان من الملف.",
            // hi
            @"
खाता
साइन इन
फ़्लैश के बाद चलाएँ
बॉड दर
STM32 मल्टी-पोर्ट फ़्लैशर
ब्राउज़ करें…
इतिहास साफ़ करें
वायरिंग सहायता
बंद करें
निर्यात करें
नहीं
लॉग
हाँ
USB-UART एडैप्टर लगाएँ, फिर रीफ़्रेश या निगरानी दबाएँ।
कोई सीरियल पोर्ट नहीं मिला
त्रुटि: 
लॉग निर्यात करें
फ़र्मवेयर
फ़्लैश पता
बोर्ड STM32 सिस्टम बूटलोडर में होने चाहिए (BOOT0 हाई)।
{0} पर लिखें
एडिशन: {0}
{0} खोलें
संस्करण {0}
STM32 मल्टी-पोर्ट फ़्लैशर
पूरी चिप मिटाने से पूरा फ़्लैश मिट जाता है, उसमें रखा डेटा भी। जारी रखें?
पूरी चिप मिटाएँ
बंद करें
एडैप्टर की कौन-सी लाइन RESET और BOOT0 चलाती है:
DTR → RESET, RTS → BOOT0
कोई नहीं: BOOT0 सेट करें और हाथ से रीसेट करें
RTS → RESET, DTR → BOOT0
3.3 V लेवल उपयोग करें। DTR/RTS वायरिंग के बिना, BOOT0 हाई रखें और शुरू करने से पहले रीसेट दबाएँ।
एडैप्टर TXD → MCU RX (PA10), एडैप्टर RXD → MCU TX (PA9), GND → GND.
#
जानकारी
बूटलोडर से कोई उत्तर नहीं: वायरिंग, BOOT0 और रीसेट जाँचें।
भाषा
स्वचालित
जोड़े गए: {0}
वर्तमान पोर्ट: {0}
अभी कोई सीरियल पोर्ट नहीं।
नए सीरियल पोर्ट की प्रतीक्षा
निगरानी
1. एडैप्टर एक-एक करके लगाएँ।\n2. हर नया पोर्ट सूची में जुड़ जाता है।\n3. पूरा होने पर रोकें दबाएँ।
रोकें
नए पोर्ट की निगरानी
लॉग
सीरियल पोर्ट सूचीबद्ध नहीं हो सके: {0}
आरंभीकरण विफल: {0}
नए पोर्ट की निगरानी जारी…
निगरानी बंद, {0} पोर्ट सूचीबद्ध।
फ़र्मवेयर लोड नहीं हो सका: {0}
फ़ाइल इतिहास पढ़ा नहीं जा सका: {0}
सेटिंग्स पढ़ी नहीं जा सकीं: {0}
फ़र्मवेयर लोड हुआ: 0x{1} पर {0} बाइट
रॉ फ़ाइल लोड हुई: {0} बाइट
पोर्ट जोड़ा गया: {0}
[{0}] पूर्ण
[{0}] त्रुटि: {1}
[{0}] विफल: {1}
[{0}] शुरू नहीं हो सका
फ़ाइल इतिहास सहेजा नहीं जा सका: {0}
सेटिंग्स सहेजी नहीं जा सकीं: {0}
[{0}] शुरू हो रहा है
उपयोगकर्ता द्वारा सेट फ़्लैश पता: 0x{0}
पहले फ़र्मवेयर फ़ाइल चुनें।
इतिहास साफ़ नहीं हो सका: 
निर्यात विफल: 
यहाँ सहेजा गया: 
फ़ाइल इतिहास साफ़ किया गया।
मान्य बॉड दर दर्ज करें।
सभी डाउनलोड पूरे होने तक प्रतीक्षा करें।
साइन-इन रद्द किया गया।
फ़्लैश करने से पहले साइन इन करें।
सूची में कोई सीरियल पोर्ट नहीं है।
खाता सेवा उपलब्ध नहीं: {0}
कम से कम एक पोर्ट चुनें।
आपका सत्र समाप्त हो गया; फिर से साइन इन करें।
डाउनलोड शुरू नहीं हो सका।
उपयोगकर्ता ने रोका।
फ़्लैशिंग पूरी हुई।
पोर्ट
{0} पोर्ट
प्रगति
रीफ़्रेश
लॉग
सीरियल पोर्ट
शुरू करें
स्थिति
पूर्ण
डाउनलोड हो रहा है
विफल
निष्क्रिय
पुनः आरंभ हो रहा है
रोका गया
रोकें
सभी रोकें
रोका गया
त्रुटि
निर्यात
चेतावनी
फ़्लैश पता सेट करने के लिए डबल-क्लिक करें (hex)। खाली: फ़ाइल का पता।",
            // id
            @"
Akun
Masuk
Jalankan setelah flash
Baud rate
Flasher STM32 Multi-Port
Telusuri…
Hapus riwayat
Panduan kabel
Tutup
Ekspor
Tidak
Log
Ya
Colokkan adaptor USB-UART, lalu tekan Segarkan atau Pantau.
Port serial tidak ditemukan
Kesalahan: 
Ekspor log
Firmware
Alamat flash
Board harus berada di bootloader sistem STM32 (BOOT0 high).
Hubungi {0}
Edisi: {0}
Buka {0}
Versi {0}
Flasher STM32 Multi-Port
Hapus seluruh chip akan menghapus semua flash, termasuk data yang tersimpan di sana. Lanjutkan?
Hapus seluruh chip
Tutup
Jalur adaptor yang mengendalikan RESET dan BOOT0:
DTR → RESET, RTS → BOOT0
Tidak ada: atur BOOT0 dan reset secara manual
RTS → RESET, DTR → BOOT0
Gunakan level 3.3 V. Tanpa kabel DTR/RTS, tahan BOOT0 high dan tekan reset sebelum Mulai.
TXD adaptor → RX MCU (PA10), RXD adaptor → TX MCU (PA9), GND → GND.
#
Info
Bootloader tidak merespons: periksa kabel, BOOT0, dan reset.
Bahasa
Otomatis
Ditambahkan: {0}
Port saat ini: {0}
Belum ada port serial.
Menunggu port serial baru
Pantau
1. Colokkan adaptor satu per satu.\n2. Setiap port baru ditambahkan ke daftar.\n3. Tekan Hentikan jika sudah selesai.
Hentikan
Pantau port baru
Log
Tidak dapat membuat daftar port serial: {0}
Inisialisasi gagal: {0}
Memantau port baru…
Pemantauan dihentikan, {0} port terdaftar.
Tidak dapat memuat firmware: {0}
Tidak dapat membaca riwayat file: {0}
Tidak dapat membaca pengaturan: {0}
Firmware dimuat: {0} byte di 0x{1}
File mentah dimuat: {0} byte
Port ditambahkan: {0}
[{0}] Selesai
[{0}] Kesalahan: {1}
[{0}] Gagal: {1}
[{0}] Gagal memulai
Tidak dapat menyimpan riwayat file: {0}
Tidak dapat menyimpan pengaturan: {0}
[{0}] Memulai
Alamat flash diatur pengguna: 0x{0}
Pilih file firmware terlebih dahulu.
Tidak dapat menghapus riwayat: 
Ekspor gagal: 
Disimpan ke 
Riwayat file dihapus.
Masukkan baud rate yang valid.
Tunggu hingga semua unduhan selesai.
Proses masuk dibatalkan.
Silakan masuk sebelum flash.
Tidak ada port serial dalam daftar.
Layanan akun tidak tersedia: {0}
Centang minimal satu port.
Sesi Anda berakhir; silakan masuk lagi.
Tidak dapat memulai unduhan.
Dihentikan oleh pengguna.
Flash selesai.
Port
{0} port
Progres
Segarkan
Log
Port serial
Mulai
Status
Selesai
Mengunduh
Gagal
Siaga
Memulai ulang
Dihentikan
Hentikan
Hentikan semua
Dihentikan
Kesalahan
Ekspor
Peringatan
Klik dua kali untuk mengatur alamat flash (hex). Kosong: alamat dari file.",
            // tr
            @"
Hesap
Oturum aç
Programlamadan sonra çalıştır
Baud hızı
STM32 Çok Portlu Programlayıcı
Gözat…
Geçmişi temizle
Bağlantı yardımı
Kapat
Dışa aktar
Hayır
Günlük
Evet
Bir USB-UART adaptörü takın, ardından Yenile veya Dinle'ye basın.
Seri port bulunamadı
Hata: 
Günlükleri dışa aktar
Bellenim
Flash adresi
Kartlar STM32 sistem önyükleyicisinde olmalıdır (BOOT0 yüksek).
{0} adresine yazın
Edisyon: {0}
Aç: {0}
Sürüm {0}
STM32 Çok Portlu Programlayıcı
Tam yonga silme, orada tutulan veriler dahil tüm flash belleği siler. Devam edilsin mi?
Tam yonga silme
Kapat
RESET ve BOOT0'ı hangi adaptör hattı sürüyor:
DTR → RESET, RTS → BOOT0
Yok: BOOT0'ı ayarlayıp elle sıfırlayın
RTS → RESET, DTR → BOOT0
3.3 V seviyeleri kullanın. DTR/RTS bağlantısı yoksa BOOT0'ı yüksek tutun ve Başlat'tan önce sıfırlamaya basın.
Adaptör TXD → MCU RX (PA10), adaptör RXD → MCU TX (PA9), GND → GND.
#
Bilgi
Önyükleyiciden yanıt yok: bağlantıları, BOOT0'ı ve sıfırlamayı kontrol edin.
Dil
Otomatik
Eklenen: {0}
Mevcut portlar: {0}
Henüz seri port yok.
Yeni seri portlar bekleniyor
Dinle
1. Adaptörleri tek tek takın.\n2. Her yeni port listeye eklenir.\n3. Bitince Durdur'a basın.
Durdur
Yeni portları dinle
Günlük
Seri portlar listelenemedi: {0}
Başlatma başarısız: {0}
Yeni portlar dinleniyor…
Dinleme durdu, {0} port listelendi.
Bellenim yüklenemedi: {0}
Dosya geçmişi okunamadı: {0}
Ayarlar okunamadı: {0}
Bellenim yüklendi: 0x{1} adresinde {0} bayt
Ham dosya yüklendi: {0} bayt
Port eklendi: {0}
[{0}] Tamamlandı
[{0}] Hata: {1}
[{0}] Başarısız: {1}
[{0}] Başlatılamadı
Dosya geçmişi kaydedilemedi: {0}
Ayarlar kaydedilemedi: {0}
[{0}] Başlatılıyor
Kullanıcının ayarladığı flash adresi: 0x{0}
Önce bir bellenim dosyası seçin.
Geçmiş temizlenemedi: 
Dışa aktarma başarısız: 
Kaydedildi: 
Dosya geçmişi temizlendi.
Geçerli bir baud hızı girin.
Tüm indirmeler bitene kadar bekleyin.
Oturum açma iptal edildi.
Programlamadan önce oturum açın.
Listede seri port yok.
Hesap hizmeti kullanılamıyor: {0}
En az bir port işaretleyin.
Oturumunuzun süresi doldu; yeniden oturum açın.
İndirme başlatılamadı.
Kullanıcı tarafından durduruldu.
Programlama tamamlandı.
Port
{0} port
İlerleme
Yenile
Günlük
Seri portlar
Başlat
Durum
Tamamlandı
İndiriliyor
Başarısız
Boşta
Yeniden başlatılıyor
Durduruldu
Durdur
Tümünü durdur
Durduruldu
Hata
Dışa aktar
Uyarı
Flash adresini ayarlamak için çift tıklayın (hex). Boş: dosyadaki adres.",
            // vi
            @"
Tài khoản
Đăng nhập
Chạy sau khi nạp
Tốc độ baud
Trình nạp STM32 nhiều cổng
Duyệt…
Xóa lịch sử
Hướng dẫn đấu dây
Đóng
Xuất
Không
Nhật ký
Có
Cắm bộ chuyển đổi USB-UART, rồi nhấn Làm mới hoặc Theo dõi.
Không tìm thấy cổng COM
Lỗi: 
Xuất nhật ký
Firmware
Địa chỉ flash
Bo mạch phải ở chế độ bootloader hệ thống của STM32 (BOOT0 mức cao).
Liên hệ: {0}
Ấn bản: {0}
Mở {0}
Phiên bản {0}
Trình nạp STM32 nhiều cổng
Xóa toàn bộ chip sẽ xóa sạch bộ nhớ flash, kể cả dữ liệu đang lưu trong đó. Tiếp tục?
Xóa toàn bộ chip
Đóng
Chân nào của bộ chuyển đổi điều khiển RESET và BOOT0:
DTR → RESET, RTS → BOOT0
Không dùng: tự đặt BOOT0 và reset thủ công
RTS → RESET, DTR → BOOT0
Dùng mức 3.3 V. Nếu không nối DTR/RTS, giữ BOOT0 ở mức cao và nhấn reset trước khi Bắt đầu.
TXD bộ chuyển đổi → RX MCU (PA10), RXD bộ chuyển đổi → TX MCU (PA9), GND → GND.
#
Thông tin
Bootloader không phản hồi: kiểm tra dây nối, BOOT0 và reset.
Ngôn ngữ
Tự động
Đã thêm: {0}
Cổng hiện có: {0}
Chưa có cổng COM nào.
Đang chờ cổng COM mới
Theo dõi
1. Cắm lần lượt từng bộ chuyển đổi.\n2. Mỗi cổng mới sẽ được thêm vào danh sách.\n3. Nhấn Dừng khi xong.
Dừng
Theo dõi cổng mới
Nhật ký
Không thể liệt kê cổng COM: {0}
Khởi tạo thất bại: {0}
Đang theo dõi cổng mới…
Đã dừng theo dõi, có {0} cổng trong danh sách.
Không thể tải firmware: {0}
Không thể đọc lịch sử tệp: {0}
Không thể đọc cài đặt: {0}
Đã tải firmware: {0} byte tại 0x{1}
Đã tải tệp thô: {0} byte
Đã thêm cổng: {0}
[{0}] Xong
[{0}] Lỗi: {1}
[{0}] Thất bại: {1}
[{0}] Không khởi động được
Không thể lưu lịch sử tệp: {0}
Không thể lưu cài đặt: {0}
[{0}] Đang bắt đầu
Người dùng đặt địa chỉ flash: 0x{0}
Hãy chọn tệp firmware trước.
Không thể xóa lịch sử: 
Xuất thất bại: 
Đã lưu vào 
Đã xóa lịch sử tệp.
Hãy nhập tốc độ baud hợp lệ.
Hãy đợi đến khi mọi lượt tải xuống kết thúc.
Đã hủy đăng nhập.
Hãy đăng nhập trước khi nạp.
Không có cổng COM nào trong danh sách.
Dịch vụ tài khoản không khả dụng: {0}
Hãy chọn ít nhất một cổng.
Phiên đăng nhập đã hết hạn; hãy đăng nhập lại.
Không thể bắt đầu tải xuống.
Người dùng đã dừng.
Đã nạp xong.
Cổng
{0} cổng
Tiến độ
Làm mới
Nhật ký
Cổng COM
Bắt đầu
Trạng thái
Xong
Đang tải
Thất bại
Chờ
Đang khởi động lại
Đã dừng
Dừng
Dừng tất cả
Đã dừng
Lỗi
Xuất
Cảnh báo
Nhấp đúp để đặt địa chỉ flash (hex). Để trống: dùng địa chỉ trong tệp.",
            // nl-BE
            @"
Account
Aanmelden
Starten na flashen
Baudrate
STM32-multipoortprogrammer
Bladeren…
Geschiedenis wissen
Hulp bij bedrading
Sluiten
Exporteren
Nee
Logboek
Ja
Sluit een USB-UART-adapter aan en klik op Vernieuwen of Detecteren.
Geen seriële poorten gevonden
Fout: 
Logboeken exporteren
Firmware
Flashadres
De borden moeten in de systeembootloader van de STM32 staan (BOOT0 hoog).
Schrijf naar {0}
Editie: {0}
{0} openen
Versie {0}
STM32-multipoortprogrammer
Volledig wissen verwijdert het hele flashgeheugen, ook de gegevens die erin bewaard zijn. Doorgaan?
Volledige chip wissen
Sluiten
Welke adapterlijn stuurt RESET en BOOT0 aan:
DTR → RESET, RTS → BOOT0
Geen: BOOT0 en reset met de hand
RTS → RESET, DTR → BOOT0
Gebruik 3.3 V-niveaus. Zonder DTR/RTS-bedrading: houd BOOT0 hoog en druk op reset vóór Starten.
Adapter-TXD → MCU-RX (PA10), adapter-RXD → MCU-TX (PA9), GND → GND.
#
Info
Geen antwoord van de bootloader: controleer de bedrading, BOOT0 en reset.
Taal
Automatisch
Toegevoegd: {0}
Huidige poorten: {0}
Nog geen seriële poort.
Wachten op nieuwe seriële poorten
Detecteren
1. Sluit de adapters een voor een aan.\n2. Elke nieuwe poort wordt aan de lijst toegevoegd.\n3. Klik op Stoppen als u klaar bent.
Stoppen
Nieuwe poorten detecteren
Logboek
Kan de seriële poorten niet opsommen: {0}
Initialisatie mislukt: {0}
Nieuwe poorten detecteren…
Detectie gestopt, {0} poort(en) in de lijst.
Kan de firmware niet laden: {0}
Kan de bestandsgeschiedenis niet lezen: {0}
Kan de instellingen niet lezen: {0}
Firmware geladen: {0} bytes op 0x{1}
Ruw bestand geladen: {0} bytes
Poort toegevoegd: {0}
[{0}] Klaar
[{0}] Fout: {1}
[{0}] Mislukt: {1}
[{0}] Starten mislukt
Kan de bestandsgeschiedenis niet opslaan: {0}
Kan de instellingen niet opslaan: {0}
[{0}] Wordt gestart
Flashadres ingesteld door gebruiker: 0x{0}
Kies eerst een firmwarebestand.
Kan de geschiedenis niet wissen: 
Exporteren mislukt: 
Opgeslagen in 
Bestandsgeschiedenis gewist.
Geef een geldige baudrate in.
Wacht tot alle flashtaken klaar zijn.
Aanmelden geannuleerd.
Meld u aan voor het flashen.
Er staat geen seriële poort in de lijst.
Accountdienst niet beschikbaar: {0}
Vink minstens één poort aan.
Uw sessie is verlopen; meld u opnieuw aan.
Kan het flashen niet starten.
Gestopt door gebruiker.
Flashen voltooid.
Poort
{0} poort(en)
Voortgang
Vernieuwen
Logboek
Seriële poorten
Starten
Status
Klaar
Flashen
Mislukt
Inactief
Herstarten
Gestopt
Stoppen
Alles stoppen
Gestopt
Fout
Exporteren
Waarschuwing
Dubbelklik om het flashadres in te stellen (hex). Leeg: adres uit het bestand.",
            // fr-CA
            @"
Compte
Se connecter
Lancer après programmation
Débit (bauds)
Programmateur STM32 multiport
Parcourir…
Effacer l'historique
Aide au câblage
Fermer
Exporter
Non
Journal
Oui
Branchez un adaptateur USB-UART, puis cliquez sur Actualiser ou Détecter.
Aucun port série détecté
Erreur : 
Exporter les journaux
Micrologiciel
Adresse flash
Les cartes doivent être dans le chargeur d'amorçage système du STM32 (BOOT0 haut).
Écrivez à {0}
Édition : {0}
Ouvrir {0}
Version {0}
Programmateur STM32 multiport
L'effacement complet supprime toute la mémoire flash, y compris les données qui s'y trouvent. Continuer?
Effacement complet de la puce
Fermer
Ligne de l'adaptateur qui commande RESET et BOOT0 :
DTR → RESET, RTS → BOOT0
Aucune : BOOT0 et reset à la main
RTS → RESET, DTR → BOOT0
Utilisez des niveaux de 3.3 V. Sans câblage DTR/RTS, maintenez BOOT0 haut et appuyez sur reset avant Démarrer.
TXD de l'adaptateur → RX du MCU (PA10), RXD de l'adaptateur → TX du MCU (PA9), GND → GND.
#
Infos
Aucune réponse du chargeur d'amorçage : vérifiez le câblage, BOOT0 et le reset.
Langue
Automatique
Ajoutés : {0}
Ports actuels : {0}
Aucun port série pour le moment.
En attente de nouveaux ports série
Détecter
1. Branchez les adaptateurs un à un.\n2. Chaque nouveau port est ajouté à la liste.\n3. Cliquez sur Arrêter une fois terminé.
Arrêter
Détecter les nouveaux ports
Journal
Impossible d'énumérer les ports série : {0}
Échec de l'initialisation : {0}
Détection des nouveaux ports…
Détection arrêtée, {0} port(s) dans la liste.
Impossible de charger le micrologiciel : {0}
Impossible de lire l'historique des fichiers : {0}
Impossible de lire les paramètres : {0}
Micrologiciel chargé : {0} octets à 0x{1}
Fichier brut chargé : {0} octets
Port ajouté : {0}
[{0}] Terminé
[{0}] Erreur : {1}
[{0}] Échec : {1}
[{0}] Échec du démarrage
Impossible d'enregistrer l'historique des fichiers : {0}
Impossible d'enregistrer les paramètres : {0}
[{0}] Démarrage
Adresse flash définie par l'utilisateur : 0x{0}
Choisissez d'abord un fichier de micrologiciel.
Impossible d'effacer l'historique : 
Échec de l'exportation : 
Enregistré dans 
Historique des fichiers effacé.
Entrez un débit en bauds valide.
Attendez la fin de toutes les programmations.
Connexion annulée.
Connectez-vous avant de programmer.
Aucun port série dans la liste.
Service de compte non disponible : {0}
Cochez au moins un port.
Votre session a expiré; reconnectez-vous.
Impossible de lancer la programmation.
Arrêté par l'utilisateur.
Programmation terminée.
Port
{0} port(s)
Progression
Actualiser
Journal
Ports série
Démarrer
État
Terminé
Programmation
Échec
Inactif
Redémarrage
Arrêté
Arrêter
Tout arrêter
Arrêté
Erreur
Exportation
Avertissement
Double-cliquez pour définir l'adresse flash (hex). Vide : adresse du fichier.",
            // cs-CZ
            @"
Účet
Přihlásit se
Spustit po naprogramování
Přenosová rychlost
Víceportový programátor STM32
Procházet…
Vymazat historii
Nápověda k zapojení
Zavřít
Exportovat
Ne
Protokol
Ano
Připojte převodník USB-UART a stiskněte Obnovit nebo Naslouchat.
Nenalezeny žádné sériové porty
Chyba: 
Exportovat protokoly
Firmware
Adresa ve flash
Desky musí být v systémovém zavaděči STM32 (BOOT0 v log. 1).
Napište na {0}
Edice: {0}
Otevřít {0}
Verze {0}
Víceportový programátor STM32
Úplné vymazání čipu smaže celou paměť flash včetně všech dat, která jsou v ní uložena. Pokračovat?
Úplné vymazání čipu
Zavřít
Který vodič převodníku ovládá RESET a BOOT0?
DTR → RESET, RTS → BOOT0
Žádný: BOOT0 nastavte a resetujte ručně
RTS → RESET, DTR → BOOT0
Použijte úrovně 3.3 V. Bez zapojení DTR/RTS držte BOOT0 v log. 1 a před Spustit stiskněte reset.
TXD převodníku → RX MCU (PA10), RXD převodníku → TX MCU (PA9), GND → GND.
#
Informace
Zavaděč neodpovídá: zkontrolujte zapojení, BOOT0 a reset.
Jazyk
Automaticky
Přidáno: {0}
Aktuální porty: {0}
Zatím žádný sériový port.
Čekání na nové sériové porty
Naslouchat
1. Připojujte převodníky jeden po druhém.\n2. Každý nový port se přidá do seznamu.\n3. Nakonec stiskněte Zastavit.
Zastavit
Naslouchat novým portům
Protokol
Nelze zjistit sériové porty: {0}
Inicializace selhala: {0}
Naslouchání novým portům…
Naslouchání zastaveno, počet portů v seznamu: {0}.
Nelze načíst firmware: {0}
Nelze načíst historii souborů: {0}
Nelze načíst nastavení: {0}
Firmware načten: {0} B od adresy 0x{1}
Načten binární soubor: {0} B
Přidán port: {0}
[{0}] Hotovo
[{0}] Chyba: {1}
[{0}] Selhání: {1}
[{0}] Nelze spustit
Nelze uložit historii souborů: {0}
Nelze uložit nastavení: {0}
[{0}] Spouštění
Adresa ve flash nastavená uživatelem: 0x{0}
Nejprve vyberte soubor firmwaru.
Historii nelze vymazat: 
Export selhal: 
Uloženo do 
Historie souborů vymazána.
Zadejte platnou přenosovou rychlost.
Počkejte, až skončí všechna nahrávání.
Přihlášení zrušeno.
Před programováním se přihlaste.
V seznamu není žádný sériový port.
Služba účtu není dostupná: {0}
Zaškrtněte alespoň jeden port.
Relace vypršela. Přihlaste se znovu.
Nahrávání nelze spustit.
Zastaveno uživatelem.
Programování dokončeno.
Port
Počet portů: {0}
Průběh
Obnovit
Protokol
Sériové porty
Spustit
Stav
Hotovo
Nahrávání
Selhalo
Nečinný
Restartování
Zastaveno
Zastavit
Zastavit vše
Zastaveno
Chyba
Export
Upozornění
Dvojklikem nastavíte adresu ve flash (hex). Prázdné: adresa ze souboru.",
            // fi-FI
            @"
Tili
Kirjaudu sisään
Käynnistä ohjelmoinnin jälkeen
Baudinopeus
STM32-moniporttiohjelmoija
Selaa…
Tyhjennä historia
Kytkentäohje
Sulje
Vie
Ei
Loki
Kyllä
Kytke USB-UART-sovitin ja paina Päivitä tai Kuuntele.
Sarjaportteja ei löytynyt
Virhe: 
Vie lokit
Laiteohjelmisto
Flash-osoite
Korttien on oltava STM32:n järjestelmäkäynnistyslataimessa (BOOT0 ylhäällä).
Ota yhteyttä: {0}
Julkaisu: {0}
Avaa {0}
Versio {0}
STM32-moniporttiohjelmoija
Koko piirin tyhjennys poistaa koko flash-muistin, myös siihen tallennetut tiedot. Jatketaanko?
Tyhjennä koko piiri
Sulje
Mikä sovittimen linja ohjaa RESETiä ja BOOT0:aa?
DTR → RESET, RTS → BOOT0
Ei mitään: aseta BOOT0 ja nollaa käsin
RTS → RESET, DTR → BOOT0
Käytä 3.3 V -tasoja. Ilman DTR/RTS-kytkentää pidä BOOT0 ylhäällä ja paina resetiä ennen Aloita-painiketta.
Sovittimen TXD → MCU:n RX (PA10), sovittimen RXD → MCU:n TX (PA9), GND → GND.
#
Tiedot
Käynnistyslatain ei vastaa: tarkista kytkennät, BOOT0 ja reset.
Kieli
Automaattinen
Lisätty: {0}
Portit nyt: {0}
Ei vielä sarjaporttia.
Odotetaan uusia sarjaportteja
Kuuntele
1. Kytke sovittimet yksi kerrallaan.\n2. Jokainen uusi portti lisätään luetteloon.\n3. Paina lopuksi Lopeta.
Lopeta
Kuuntele uusia portteja
Loki
Sarjaportteja ei voitu luetella: {0}
Alustus epäonnistui: {0}
Kuunnellaan uusia portteja…
Kuuntelu lopetettu, portteja luettelossa: {0}.
Laiteohjelmiston lataus epäonnistui: {0}
Tiedostohistorian luku epäonnistui: {0}
Asetusten luku epäonnistui: {0}
Laiteohjelmisto ladattu: {0} tavua osoitteeseen 0x{1}
Raakatiedosto ladattu: {0} tavua
Portti lisätty: {0}
[{0}] Valmis
[{0}] Virhe: {1}
[{0}] Epäonnistui: {1}
[{0}] Käynnistys epäonnistui
Tiedostohistorian tallennus epäonnistui: {0}
Asetusten tallennus epäonnistui: {0}
[{0}] Käynnistetään
Käyttäjän asettama flash-osoite: 0x{0}
Valitse ensin laiteohjelmistotiedosto.
Historian tyhjennys epäonnistui: 
Vienti epäonnistui: 
Tallennettu: 
Tiedostohistoria tyhjennetty.
Anna kelvollinen baudinopeus.
Odota, kunnes kaikki lataukset ovat päättyneet.
Kirjautuminen peruutettu.
Kirjaudu sisään ennen ohjelmointia.
Luettelossa ei ole sarjaportteja.
Tilipalvelu ei ole käytettävissä: {0}
Valitse vähintään yksi portti.
Istunto on vanhentunut. Kirjaudu uudelleen.
Latauksen aloitus epäonnistui.
Käyttäjä pysäytti.
Ohjelmointi valmis.
Portti
Portteja: {0}
Edistyminen
Päivitä
Loki
Sarjaportit
Aloita
Tila
Valmis
Ladataan
Epäonnistui
Odottaa
Käynnistyy uudelleen
Pysäytetty
Pysäytä
Pysäytä kaikki
Pysäytetty
Virhe
Vienti
Varoitus
Aseta flash-osoite (hex) kaksoisnapsauttamalla. Tyhjä: osoite tiedostosta.",
            // zh-HK
            @"
帳戶
登入
燒錄後執行
波特率
STM32 多連接埠燒錄工具
瀏覽…
清除歷史記錄
接線說明
關閉
匯出
否
日誌
是
請插入 USB-UART 轉接器，然後按「重新整理」或「監聽」。
找不到序列埠
錯誤： 
匯出日誌
韌體
燒錄地址
開發板須處於 STM32 系統 Bootloader 模式（BOOT0 為高電平）。
聯絡：{0}
版本類型：{0}
開啟 {0}
版本 {0}
STM32 多連接埠燒錄工具
整片擦除會清除整個 Flash，包括其中儲存的所有資料。是否繼續？
整片擦除
關閉
由轉接器哪條訊號線控制 RESET 和 BOOT0：
DTR → RESET，RTS → BOOT0
無：手動設定 BOOT0 並重置
RTS → RESET，DTR → BOOT0
請使用 3.3 V 電平。如未連接 DTR/RTS，請在開始前將 BOOT0 拉高並按下重置。
轉接器 TXD → MCU RX (PA10)，轉接器 RXD → MCU TX (PA9)，GND → GND。
#
資訊
Bootloader 無回應：請檢查接線、BOOT0 和重置。
語言
自動
已新增：{0}
目前連接埠：{0}
尚未有序列埠。
正在等待新序列埠
監聽
1. 逐一插入轉接器。\n2. 每個新連接埠都會加入清單。\n3. 完成後按「停止」。
停止
監聽新連接埠
日誌
無法列出序列埠：{0}
初始化失敗：{0}
正在監聽新連接埠…
已停止監聽，共 {0} 個連接埠。
無法載入韌體：{0}
無法讀取檔案歷史記錄：{0}
無法讀取設定：{0}
已載入韌體：{0} 位元組，地址 0x{1}
已載入原始檔案：{0} 位元組
已新增連接埠：{0}
[{0}] 完成
[{0}] 錯誤：{1}
[{0}] 失敗：{1}
[{0}] 啟動失敗
無法儲存檔案歷史記錄：{0}
無法儲存設定：{0}
[{0}] 正在啟動
用戶設定的燒錄地址：0x{0}
請先選擇韌體檔案。
無法清除歷史記錄： 
匯出失敗： 
已儲存至 
已清除檔案歷史記錄。
請輸入有效的波特率。
請等待所有下載完成。
已取消登入。
請先登入再燒錄。
清單中沒有序列埠。
帳戶服務無法使用：{0}
請至少剔選一個連接埠。
登入已逾時，請重新登入。
無法開始下載。
已由用戶停止。
燒錄完成。
連接埠
{0} 個連接埠
進度
重新整理
日誌
序列埠
開始
狀態
完成
下載中
失敗
閒置
重新啟動中
已停止
停止
全部停止
已停止
錯誤
匯出
警告
按兩下以設定燒錄地址（hex）。留空則使用檔案中的地址。",
            // he-IL
            @"
חשבון
התחברות
הפעלה לאחר הצריבה
קצב באוד
צורב STM32 מרובה יציאות
עיון…
ניקוי היסטוריה
עזרה בחיווט
סגירה
ייצוא
לא
יומן
כן
חברו מתאם USB-UART ולחצו על רענון או האזנה.
לא נמצאו יציאות טוריות
שגיאה: 
ייצוא יומנים
קושחה
כתובת צריבה
הלוחות צריכים להיות במנהל האתחול של מערכת STM32 (BOOT0 גבוה).
כתבו אל {0}
מהדורה: {0}
פתיחת {0}
גרסה {0}
צורב STM32 מרובה יציאות
מחיקה מלאה של השבב מוחקת את כל זיכרון הפלאש, כולל נתונים השמורים בו. להמשיך?
מחיקה מלאה של השבב
סגירה
איזה קו של המתאם שולט ב-RESET וב-BOOT0:
DTR → RESET, RTS → BOOT0
ללא: יש להגדיר את BOOT0 ולאפס ידנית
RTS → RESET, DTR → BOOT0
יש להשתמש ברמות 3.3 V. ללא חיווט DTR/RTS, החזיקו את BOOT0 גבוה ולחצו על איפוס לפני התחלה.
TXD של המתאם → RX של הבקר (PA10), RXD של המתאם → TX של הבקר (PA9), GND → GND.
#
מידע
אין מענה ממנהל האתחול: בדקו את החיווט, את BOOT0 ואת האיפוס.
שפה
אוטומטי
נוספו: {0}
יציאות כעת: {0}
אין עדיין יציאה טורית.
ממתין ליציאות טוריות חדשות
האזנה
1. חברו את המתאמים בזה אחר זה.\n2. כל יציאה חדשה נוספת לרשימה.\n3. בסיום לחצו על עצירה.
עצירה
האזנה ליציאות חדשות
יומן
לא ניתן להציג את היציאות הטוריות: {0}
האתחול נכשל: {0}
מאזין ליציאות חדשות…
ההאזנה הופסקה, {0} יציאות ברשימה.
לא ניתן לטעון את הקושחה: {0}
לא ניתן לקרוא את היסטוריית הקבצים: {0}
לא ניתן לקרוא את ההגדרות: {0}
הקושחה נטענה: {0} בתים בכתובת 0x{1}
קובץ גולמי נטען: {0} בתים
נוספה יציאה: {0}
[{0}] הסתיים
[{0}] שגיאה: {1}
[{0}] נכשל: {1}
[{0}] ההפעלה נכשלה
לא ניתן לשמור את היסטוריית הקבצים: {0}
לא ניתן לשמור את ההגדרות: {0}
[{0}] מתחיל
כתובת הצריבה הוגדרה ע״י המשתמש: 0x{0}
יש לבחור קודם קובץ קושחה.
לא ניתן לנקות את ההיסטוריה: 
הייצוא נכשל: 
נשמר בקובץ: 
היסטוריית הקבצים נוקתה.
יש להזין קצב באוד תקין.
יש להמתין עד שכל ההורדות יסתיימו.
ההתחברות בוטלה.
יש להתחבר לפני הצריבה.
אין יציאה טורית ברשימה.
שירות החשבון אינו זמין: {0}
יש לסמן יציאה אחת לפחות.
פג תוקף ההתחברות; יש להתחבר מחדש.
לא ניתן להתחיל את ההורדה.
הופסק על ידי המשתמש.
הצריבה הסתיימה.
יציאה
{0} יציאות
התקדמות
רענון
יומן
יציאות טוריות
התחלה
מצב
הושלם
בהורדה
נכשל
לא פעיל
בהפעלה מחדש
הופסק
עצירה
עצירת הכול
הופסק
שגיאה
ייצוא
אזהרה
לחיצה כפולה להגדרת כתובת הצריבה (hex). ריק: הכתובת מהקובץ.",
            // ms-MY
            @"
Akaun
Log masuk
Jalankan selepas flash
Kadar baud
Flasher STM32 Berbilang Port
Semak imbas…
Kosongkan sejarah
Bantuan pendawaian
Tutup
Eksport
Tidak
Log
Ya
Pasang penyesuai USB-UART, kemudian tekan Segar semula atau Pantau.
Tiada port bersiri ditemui
Ralat: 
Eksport log
Perisian tegar
Alamat flash
Papan mesti berada dalam pemuat but sistem STM32 (BOOT0 tinggi).
Hubungi {0}
Edisi: {0}
Buka {0}
Versi {0}
Flasher STM32 Berbilang Port
Padam cip penuh akan memadam seluruh flash, termasuk sebarang data yang disimpan. Teruskan?
Padam cip penuh
Tutup
Talian penyesuai yang mengawal RESET dan BOOT0:
DTR → RESET, RTS → BOOT0
Tiada: tetapkan BOOT0 dan reset secara manual
RTS → RESET, DTR → BOOT0
Gunakan aras 3.3 V. Tanpa pendawaian DTR/RTS, tahan BOOT0 tinggi dan tekan reset sebelum Mula.
TXD penyesuai → RX MCU (PA10), RXD penyesuai → TX MCU (PA9), GND → GND.
#
Maklumat
Tiada jawapan daripada pemuat but: semak pendawaian, BOOT0 dan reset.
Bahasa
Auto
Ditambah: {0}
Port semasa: {0}
Belum ada port bersiri.
Menunggu port bersiri baharu
Pantau
1. Pasang penyesuai satu demi satu.\n2. Setiap port baharu ditambah ke senarai.\n3. Tekan Henti apabila selesai.
Henti
Pantau port baharu
Log
Tidak dapat menyenaraikan port bersiri: {0}
Pengawalan gagal: {0}
Memantau port baharu…
Pemantauan dihentikan, {0} port disenaraikan.
Tidak dapat memuatkan perisian tegar: {0}
Tidak dapat membaca sejarah fail: {0}
Tidak dapat membaca tetapan: {0}
Perisian tegar dimuatkan: {0} bait di 0x{1}
Fail mentah dimuatkan: {0} bait
Port ditambah: {0}
[{0}] Selesai
[{0}] Ralat: {1}
[{0}] Gagal: {1}
[{0}] Gagal bermula
Tidak dapat menyimpan sejarah fail: {0}
Tidak dapat menyimpan tetapan: {0}
[{0}] Bermula
Alamat flash ditetapkan pengguna: 0x{0}
Pilih fail perisian tegar dahulu.
Tidak dapat mengosongkan sejarah: 
Eksport gagal: 
Disimpan ke 
Sejarah fail dikosongkan.
Masukkan kadar baud yang sah.
Tunggu sehingga semua muat turun tamat.
Log masuk dibatalkan.
Log masuk sebelum flash.
Tiada port bersiri disenaraikan.
Perkhidmatan akaun tidak tersedia: {0}
Tandakan sekurang-kurangnya satu port.
Sesi anda tamat; sila log masuk semula.
Tidak dapat memulakan muat turun.
Dihentikan oleh pengguna.
Flash selesai.
Port
{0} port
Kemajuan
Segar semula
Log
Port bersiri
Mula
Status
Selesai
Memuat turun
Gagal
Melahu
Memulakan semula
Dihentikan
Henti
Henti semua
Dihentikan
Ralat
Eksport
Amaran
Dwiklik untuk menetapkan alamat flash (hex). Kosong: alamat daripada fail.",
            // mt-MT
            @"
Kont
Idħol
Ħaddem wara l-ipprogrammar
Rata tal-baud
Flasher STM32 għal ħafna portijiet
Fittex…
Ħassar l-istorja
Għajnuna għall-konnessjoni
Agħlaq
Esporta
Le
Reġistru
Iva
Qabbad adapter USB-UART, imbagħad agħfas Aġġorna jew Isma'.
Ma nstabux portijiet serjali
Żball: 
Esporta r-reġistri
Firmware
Indirizz tal-flash
Il-bordijiet iridu jkunu fil-bootloader tas-sistema tal-STM32 (BOOT0 għoli).
Ikteb lil {0}
Edizzjoni: {0}
Iftaħ {0}
Verżjoni {0}
Flasher STM32 għal ħafna portijiet
It-tħassir sħiħ taċ-ċippa jħassar il-flash kollu, inkluża kull data maħżuna fih. Tkompli?
Tħassir sħiħ taċ-ċippa
Agħlaq
Liema linja tal-adapter tikkontrolla RESET u BOOT0?
DTR → RESET, RTS → BOOT0
Xejn: issettja BOOT0 u rrisettja bl-idejn
RTS → RESET, DTR → BOOT0
Uża livelli ta' 3.3 V. Mingħajr konnessjoni DTR/RTS, żomm BOOT0 għoli u agħfas reset qabel Ibda.
TXD tal-adapter → RX tal-MCU (PA10), RXD tal-adapter → TX tal-MCU (PA9), GND → GND.
#
Informazzjoni
L-ebda tweġiba mill-bootloader: iċċekkja l-konnessjoni, BOOT0 u r-reset.
Lingwa
Awtomatiku
Żdiedu: {0}
Portijiet issa: {0}
Għad m'hemm l-ebda port serjali.
Stennija għal portijiet serjali ġodda
Isma'
1. Qabbad l-adapters wieħed wieħed.\n2. Kull port ġdid jiżdied mal-lista.\n3. Agħfas Waqqaf meta tlesti.
Waqqaf
Isma' għal portijiet ġodda
Reġistru
Ma setgħux jiġu elenkati l-portijiet serjali: {0}
L-inizjalizzazzjoni falliet: {0}
Qed jisma' għal portijiet ġodda…
Is-smigħ waqaf, {0} port(ijiet) fil-lista.
Ma setax jitgħabba l-firmware: {0}
Ma setgħetx tinqara l-istorja tal-fajls: {0}
Ma setax jinqara l-issettjar: {0}
Firmware mgħobbi: {0} bytes f'0x{1}
Fajl binarju mgħobbi: {0} bytes
Port miżjud: {0}
[{0}] Lest
[{0}] Żball: {1}
[{0}] Falla: {1}
[{0}] Ma setax jibda
Ma setgħetx tiġi ssejvjata l-istorja tal-fajls: {0}
Ma setax jiġi ssejvjat l-issettjar: {0}
[{0}] Qed jibda
Indirizz tal-flash issettjat mill-utent: 0x{0}
L-ewwel agħżel fajl tal-firmware.
Ma setgħetx titħassar l-istorja: 
L-esportazzjoni falliet: 
Issejvjat hawn: 
L-istorja tal-fajls tħassret.
Daħħal rata tal-baud valida.
Stenna sakemm jintemm kull tniżżil.
Id-dħul ġie kkanċellat.
Idħol qabel l-ipprogrammar.
L-ebda port serjali fil-lista.
Is-servizz tal-kont mhux disponibbli: {0}
Immarka mill-inqas port wieħed.
Is-sessjoni skadiet; erġa' idħol.
It-tniżżil ma setax jibda.
Imwaqqaf mill-utent.
L-ipprogrammar spiċċa.
Port
{0} port(ijiet)
Avvanz
Aġġorna
Reġistru
Portijiet serjali
Ibda
Status
Lest
Qed jitniżżel
Falla
Inattiv
Qed jerġa' jibda
Imwaqqaf
Waqqaf
Waqqaf kollox
Imwaqqaf
Żball
Esportazzjoni
Twissija
Ikklikkja darbtejn biex tissettja l-indirizz tal-flash (hex). Vojt: l-indirizz mill-fajl.",
            // ar-MA
            @"
الحساب
تسجيل الدخول
التشغيل بعد البرمجة
سرعة الباود
أداة برمجة STM32 متعددة المنافذ
تصفّح…
مسح سجل الملفات
مساعدة الربط
إغلاق
تصدير
لا
السجل
نعم
اربط محوّل USB-UART، ثم اضغط «تحديث» أو «مراقبة».
لم يتم العثور على أي منفذ تسلسلي
خطأ: 
تصدير السجلات
البرنامج الثابت
عنوان الفلاش
يجب أن تكون البطاقات في محمّل الإقلاع النظامي لـ STM32 (BOOT0 مرتفع).
راسلنا على {0}
النسخة: {0}
فتح {0}
الإصدار {0}
أداة برمجة STM32 متعددة المنافذ
المسح الكامل للرقاقة يحذف ذاكرة الفلاش كلها، بما فيها أي معطيات محفوظة عليها. هل تريد المتابعة؟
مسح الرقاقة بالكامل
إغلاق
أي خط في المحوّل يتحكم في RESET وBOOT0:
DTR → RESET, RTS → BOOT0
لا شيء: اضبط BOOT0 وأعد التعيين يدويًا
RTS → RESET, DTR → BOOT0
استعمل مستويات 3.3 V. دون ربط DTR/RTS، أبقِ BOOT0 مرتفعًا واضغط إعادة التعيين قبل «بدء».
TXD المحوّل → RX المتحكم (PA10)، RXD المحوّل → TX المتحكم (PA9)، GND → GND.
#
معلومات
لا رد من محمّل الإقلاع: تحقق من الربط وBOOT0 وإعادة التعيين.
اللغة
تلقائي
المُضاف: {0}
المنافذ الحالية: {0}
لا يوجد منفذ تسلسلي بعد.
في انتظار منافذ تسلسلية جديدة
مراقبة
1. اربط المحوّلات واحدًا تلو الآخر.\n2. يُضاف كل منفذ جديد إلى اللائحة.\n3. اضغط «إيقاف» عند الانتهاء.
إيقاف
مراقبة المنافذ الجديدة
السجل
تعذّر سرد المنافذ التسلسلية: {0}
فشلت التهيئة: {0}
جارٍ مراقبة المنافذ الجديدة…
توقفت المراقبة، عدد المنافذ المدرجة: {0}.
تعذّر فتح البرنامج الثابت: {0}
تعذّرت قراءة سجل الملفات: {0}
تعذّرت قراءة الإعدادات: {0}
تم فتح البرنامج الثابت: {0} بايت عند 0x{1}
تم فتح ملف خام: {0} بايت
أُضيف المنفذ: {0}
[{0}] تم
[{0}] خطأ: {1}
[{0}] فشل: {1}
[{0}] فشل البدء
تعذّر حفظ سجل الملفات: {0}
تعذّر حفظ الإعدادات: {0}
[{0}] جارٍ البدء
عنوان الفلاش الذي حدده المستعمل: 0x{0}
اختر ملف البرنامج الثابت أولًا.
تعذّر مسح سجل الملفات: 
فشل التصدير: 
تم الحفظ في 
تم مسح سجل الملفات.
أدخل سرعة باود صالحة.
انتظر حتى تنتهي جميع عمليات التحميل.
تم إلغاء تسجيل الدخول.
سجّل الدخول قبل البرمجة.
لا يوجد أي منفذ تسلسلي في اللائحة.
خدمة الحساب غير متوفرة: {0}
أشّر على منفذ واحد على الأقل.
انتهت صلاحية الجلسة؛ سجّل الدخول من جديد.
تعذّر بدء التحميل.
أوقفه المستعمل.
اكتملت البرمجة.
المنفذ
عدد المنافذ: {0}
التقدم
تحديث
السجل
المنافذ التسلسلية
بدء
الحالة
مكتمل
جارٍ التحميل
فشل
خامل
جارٍ إعادة التشغيل
متوقف
إيقاف
إيقاف الكل
متوقف
خطأ
تصدير
تنبيه
انقر مرتين لتعيين عنوان الفلاش (hex). فارغ: العنوان من الملف.",
            // fil-PH
            @"
Account
Mag-sign in
Patakbuhin pagkatapos mag-flash
Baud rate
STM32 Multi-Port Flasher
I-browse…
I-clear ang history
Tulong sa wiring
Isara
I-export
Hindi
Log
Oo
Magsaksak ng USB-UART adapter, saka pindutin ang I-refresh o Makinig.
Walang nakitang serial port
Error: 
I-export ang mga log
Firmware
Flash address
Dapat nasa STM32 system bootloader ang mga board (BOOT0 high).
Sumulat sa {0}
Edisyon: {0}
Buksan ang {0}
Bersyon {0}
STM32 Multi-Port Flasher
Buburahin ng full chip erase ang buong flash, pati ang anumang datos na nakatago roon. Magpatuloy?
Burahin ang buong chip
Isara
Aling linya ng adapter ang kumokontrol sa RESET at BOOT0:
DTR → RESET, RTS → BOOT0
Wala: i-set ang BOOT0 at i-reset nang mano-mano
RTS → RESET, DTR → BOOT0
Gumamit ng 3.3 V na level. Kung walang DTR/RTS wiring, panatilihing high ang BOOT0 at pindutin ang reset bago ang Simulan.
TXD ng adapter → RX ng MCU (PA10), RXD ng adapter → TX ng MCU (PA9), GND → GND.
#
Impormasyon
Walang sagot mula sa bootloader: suriin ang wiring, BOOT0 at reset.
Wika
Awtomatiko
Naidagdag: {0}
Mga port ngayon: {0}
Wala pang serial port.
Naghihintay ng bagong serial port
Makinig
1. Isaksak ang mga adapter isa-isa.\n2. Idinadagdag sa listahan ang bawat bagong port.\n3. Pindutin ang Ihinto kapag tapos na.
Ihinto
Makinig sa mga bagong port
Log
Hindi mailista ang mga serial port: {0}
Nabigo ang pagsisimula: {0}
Nakikinig sa mga bagong port…
Huminto ang pakikinig, {0} port ang nailista.
Hindi ma-load ang firmware: {0}
Hindi mabasa ang history ng file: {0}
Hindi mabasa ang mga setting: {0}
Na-load ang firmware: {0} byte sa 0x{1}
Na-load ang raw na file: {0} byte
Naidagdag ang port: {0}
[{0}] Tapos na
[{0}] Error: {1}
[{0}] Nabigo: {1}
[{0}] Hindi nakapagsimula
Hindi ma-save ang history ng file: {0}
Hindi ma-save ang mga setting: {0}
[{0}] Sinisimulan
Flash address na itinakda ng user: 0x{0}
Pumili muna ng firmware file.
Hindi ma-clear ang history: 
Nabigo ang pag-export: 
Na-save sa 
Na-clear ang history ng file.
Maglagay ng wastong baud rate.
Hintaying matapos ang lahat ng download.
Kinansela ang pag-sign in.
Mag-sign in bago mag-flash.
Walang nakalistang serial port.
Hindi available ang serbisyo ng account: {0}
Mag-tsek ng kahit isang port.
Nag-expire ang session mo; mag-sign in ulit.
Hindi masimulan ang download.
Inihinto ng user.
Tapos na ang pag-flash.
Port
{0} port
Progreso
I-refresh
Log
Mga serial port
Simulan
Status
Tapos na
Nagda-download
Nabigo
Naka-idle
Nagre-restart
Inihinto
Ihinto
Ihinto lahat
Inihinto
Error
I-export
Babala
I-double click para itakda ang flash address (hex). Kung walang laman: ang address mula sa file.",
            // sv-SE
            @"
Konto
Logga in
Kör efter flashning
Baudhastighet
STM32-flashare för flera portar
Bläddra…
Rensa historik
Kopplingshjälp
Stäng
Exportera
Nej
Logg
Ja
Anslut en USB-UART-adapter och tryck sedan på Uppdatera eller Lyssna.
Inga serieportar hittades
Fel: 
Exportera loggar
Firmware
Flashadress
Korten måste vara i STM32:s systembootloader (BOOT0 hög).
Skriv till {0}
Utgåva: {0}
Öppna {0}
Version {0}
STM32-flashare för flera portar
Fullständig radering tömmer hela flashminnet, inklusive data som lagras där. Fortsätta?
Radera hela kretsen
Stäng
Vilken adapterledning styr RESET och BOOT0?
DTR → RESET, RTS → BOOT0
Ingen: ställ BOOT0 och återställ manuellt
RTS → RESET, DTR → BOOT0
Använd 3.3 V-nivåer. Utan DTR/RTS-koppling: håll BOOT0 hög och tryck på reset före Starta.
Adapterns TXD → MCU RX (PA10), adapterns RXD → MCU TX (PA9), GND → GND.
#
Info
Inget svar från bootloadern: kontrollera kopplingen, BOOT0 och reset.
Språk
Automatiskt
Tillagda: {0}
Portar nu: {0}
Ingen serieport ännu.
Väntar på nya serieportar
Lyssna
1. Anslut adaptrarna en i taget.\n2. Varje ny port läggs till i listan.\n3. Tryck på Stoppa när du är klar.
Stoppa
Lyssna efter nya portar
Logg
Kunde inte lista serieportar: {0}
Initieringen misslyckades: {0}
Lyssnar efter nya portar…
Lyssning stoppad, {0} port(ar) i listan.
Kunde inte läsa in firmware: {0}
Kunde inte läsa filhistoriken: {0}
Kunde inte läsa inställningarna: {0}
Firmware inläst: {0} byte vid 0x{1}
Rå fil inläst: {0} byte
Port tillagd: {0}
[{0}] Klar
[{0}] Fel: {1}
[{0}] Misslyckades: {1}
[{0}] Kunde inte starta
Kunde inte spara filhistoriken: {0}
Kunde inte spara inställningarna: {0}
[{0}] Startar
Flashadress angiven av användaren: 0x{0}
Välj en firmwarefil först.
Kunde inte rensa historiken: 
Exporten misslyckades: 
Sparat i 
Filhistoriken rensad.
Ange en giltig baudhastighet.
Vänta tills alla nedladdningar är klara.
Inloggningen avbröts.
Logga in innan du flashar.
Ingen serieport finns i listan.
Kontotjänsten är inte tillgänglig: {0}
Markera minst en port.
Sessionen har gått ut. Logga in igen.
Kunde inte starta nedladdningen.
Stoppad av användaren.
Flashningen är klar.
Port
{0} port(ar)
Förlopp
Uppdatera
Logg
Serieportar
Starta
Status
Klar
Laddar ned
Misslyckades
Inaktiv
Startar om
Stoppad
Stoppa
Stoppa alla
Stoppad
Fel
Export
Varning
Dubbelklicka för att ange flashadressen (hex). Tom: adressen från filen."
        };
    }
}
